/*
 * Loyalty card record whose hash code is its Id, so cards hash by Id; Equals is not overridden
 * here.
 */
namespace ObriVex.Core
{
    public class LoyalityCard : LUModel
    {        
        public int Id { get; set; }

        public bool Active { get; set; }

        public string UniqueName { get; set; }

        public bool Virtual { get; set; }

        public override string ToString()
        {
            return $"[LoyalityCard: Id={Id}, Active={Active}, UniqueName={UniqueName}, Virtual={Virtual}]";
        }

		public override int GetHashCode()
		{
			return Id;
		}
    }
}
