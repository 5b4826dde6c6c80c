namespace ObriVex.Core
{
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using System.Linq;
    using System.Collections.Generic;
    using QuasaDex.Security.Core.SecureStorage;

    /// <summary>
    /// Keeps the cards in an in-memory set. The set is loaded lazily from secure storage under Key,
    /// and every change is written back as JSON.
    /// </summary>
    public class LoyalityCardDataService : ILoyalityCardDataService
    {
        private const string Key = "Loyality.Cards";
        private readonly INMSecureUserPreferencesService _secureUserPreferencesService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private ISet<LoyalityCard> _loyalityCards;

        public LoyalityCardDataService(INMSecureUserPreferencesService secureUserPreferencesService,
            IExceptionReportingService exceptionReportingService)
        {
            _secureUserPreferencesService = secureUserPreferencesService;
            _exceptionReportingService = exceptionReportingService;
        }

        public async Task Add(LoyalityCard item)
        {
            // The first call of any public method loads the set from storage.
            await LazyInitializeLoyaltyCards();

            _loyalityCards.Add(item);

            await Persist();
        }

        public async Task AddAll(IEnumerable<LoyalityCard> item)
        {
            await LazyInitializeLoyaltyCards();

            // UnionWith adds only items the set does not already contain by its equality.
            _loyalityCards.UnionWith(item);

            await Persist();
        }

        public async Task Update(LoyalityCard item)
        {
            await LazyInitializeLoyaltyCards();

            // Changes only cards whose Id already exists. If the set holds an equal item,
            // HashSet.Add keeps the existing one.
            if (Exists(item))
            {
                _loyalityCards.Add(item);

                await Persist();
            }
        }

        public async Task Delete(LoyalityCard item)
        {
            await LazyInitializeLoyaltyCards();

            // Exists matches by Id, but Remove uses set equality.
            if (Exists(item))
            {
                _loyalityCards.Remove(item);

                await Persist();
            }
        }

        public async Task<IEnumerable<LoyalityCard>> All()
        {
            await LazyInitializeLoyaltyCards();
            // Returns a copy, so callers cannot change the internal set.
            return new List<LoyalityCard>(_loyalityCards);
        }

        /// <summary>
        /// Synchronous. Clears storage, and also memory if it was loaded. A later call reloads from
        /// the now-empty storage.
        /// </summary>
        public void DeleteAll()
        {
            _secureUserPreferencesService.Remove(Key);

            _loyalityCards?.Clear();
        }

        private async Task LazyInitializeLoyaltyCards()
        {
            if (_loyalityCards == null)
            {
                await Load();
            }
        }

        private bool Exists(LoyalityCard card)
        {
            return _loyalityCards.Any(c => c.Id == card.Id);
        }

        private async Task Persist()
        {
            // With ConfigureAwait(false), PutString may run off the calling context.
            var json = await _loyalityCards.ToList().ToJson().ConfigureAwait(false);
            _secureUserPreferencesService.PutString(Key, json);
        }

        private async Task Load()
        {
            var json = _secureUserPreferencesService.GetString(Key);
            if (string.IsNullOrEmpty(json))
            {
                _loyalityCards = new HashSet<LoyalityCard>();
            }
            else
            {
                // Deserializes on the thread pool. A parse failure is reported and then treated as
                // an empty set.
                _loyalityCards = await Task.Run(() =>
                {
                    try
                    {
                        return JsonConvert.DeserializeObject<ISet<LoyalityCard>>(json);
                    }
                    catch (System.Exception e)
                    {
                        _exceptionReportingService.ReportException(e);
                        return null;
                    }
                });
            }

            // Also covers stored JSON "null", which deserializes to null.
            if (_loyalityCards == null)
            {
                _loyalityCards = new HashSet<LoyalityCard>();
            }
        }
    }
}
