namespace ObriVex.Core
{
    using System.Threading;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using System.Linq;
    using System.Collections.Generic;
    using QuasaDex.Security.Core.SecureStorage;

    /// <summary>
    /// Keeps the cards in an in-memory set. The set is loaded lazily from secure storage under Key,
    /// and every change is written back as JSON. It takes one caller at a time.
    /// </summary>
    public class LoyalityCardDataService : ILoyalityCardDataService
    {
        private const string Key = "Loyality.Cards";
        private readonly INMSecureUserPreferencesService _secureUserPreferencesService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);
        private ISet<LoyalityCard> _loyalityCards;

        public LoyalityCardDataService(INMSecureUserPreferencesService secureUserPreferencesService,
            IExceptionReportingService exceptionReportingService)
        {
            _secureUserPreferencesService = secureUserPreferencesService;
            _exceptionReportingService = exceptionReportingService;
        }

        public Task Add(LoyalityCard item)
        {
            return Exclusively(() =>
            {
                _loyalityCards.Add(item);

                return Persist();
            });
        }

        public Task AddAll(IEnumerable<LoyalityCard> item)
        {
            return Exclusively(() =>
            {
                // Each card is written over the stored ones of the same Id.
                foreach (var card in item)
                {
                    _loyalityCards.ExceptWith(_loyalityCards.Where(c => c.Id == card.Id).ToList());
                    _loyalityCards.Add(card);
                }

                return Persist();
            });
        }

        public Task Update(LoyalityCard item)
        {
            return Exclusively(async () =>
            {
                // Changes only cards whose Id already exists; the stored card of that Id is
                // replaced by the given one.
                if (Exists(item))
                {
                    _loyalityCards.ExceptWith(_loyalityCards.Where(c => c.Id == item.Id).ToList());
                    _loyalityCards.Add(item);

                    await Persist().ConfigureAwait(false);
                }
            });
        }

        public Task Delete(LoyalityCard item)
        {
            return Exclusively(async () =>
            {
                // Exists and the removal both match by Id.
                if (Exists(item))
                {
                    _loyalityCards.ExceptWith(_loyalityCards.Where(c => c.Id == item.Id).ToList());

                    await Persist().ConfigureAwait(false);
                }
            });
        }

        public async Task<IEnumerable<LoyalityCard>> All()
        {
            IEnumerable<LoyalityCard> cards = null;
            // Returns a copy, so callers cannot change the internal set.
            await Exclusively(() =>
            {
                cards = new List<LoyalityCard>(_loyalityCards);
                return Task.CompletedTask;
            }).ConfigureAwait(false);
            return cards;
        }

        /// <summary>
        /// Runs one caller at a time, after the first call of any public method has loaded the set
        /// from storage.
        /// </summary>
        private async Task Exclusively(System.Func<Task> action)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                await LazyInitializeLoyaltyCards().ConfigureAwait(false);
                await action().ConfigureAwait(false);
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Synchronous. Clears storage, and also memory if it was loaded. A later call reloads from
        /// the now-empty storage.
        /// </summary>
        public void DeleteAll()
        {
            // Waits on the calling thread: the callers inside continue off it (ConfigureAwait(false)).
            _lock.Wait();
            try
            {
                _secureUserPreferencesService.Remove(Key);

                _loyalityCards?.Clear();
            }
            finally
            {
                _lock.Release();
            }
        }

        private async Task LazyInitializeLoyaltyCards()
        {
            if (_loyalityCards == null)
            {
                await Load().ConfigureAwait(false);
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
                }).ConfigureAwait(false);
            }

            // Also covers stored JSON "null", which deserializes to null.
            if (_loyalityCards == null)
            {
                _loyalityCards = new HashSet<LoyalityCard>();
            }
        }
    }
}
