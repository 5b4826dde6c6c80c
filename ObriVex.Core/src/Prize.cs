/*
 * Base data for a coupon or reward delivered as JSON: name, description, point cost, image URL
 * under the key "url", a color code and an expiry date parsed by BackendDateTimeConverter.
 */
namespace ObriVex.Core
{
    using System;
    using Newtonsoft.Json;

    public class Prize : LUModel
    {
		/// <summary>
		/// Gets or sets the name of the reward.
		/// </summary>
		/// <value>The name of the reward.</value>
		public String Name { get; set; }

        public String NameKey { get; set; }

		public String Description { get; set; }

		/// <summary>
		/// The rewards view compares this against the customer's balance to decide whether a reward
		/// is affordable.
		/// </summary>
		public Int32 LoyaltyPoints { get; set; }

		[JsonProperty(PropertyName = "url")]
		public String ImageUrl { get; set; }

		public String ColourCode { get; set; }

		[JsonConverter(typeof(BackendDateTimeConverter))]
		public DateTime ValidTillDate { get; set; }

		public override string ToString()
        {
			return string.Format("[Prize: Name={0}, Description={1}, LoyalityPoints={2}, Url={3}, ValidUntil={4}]", Name, Description, LoyaltyPoints, ImageUrl, ValidTillDate);
        }
    }
}
