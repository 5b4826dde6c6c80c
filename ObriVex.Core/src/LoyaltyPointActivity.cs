/*
 * One loyalty point booking: when it happened, how many points and at which address, with the date
 * parsed by BackendDateTimeConverter.
 */
namespace ObriVex.Core
{
    using System;
    using Newtonsoft.Json;

    public class LoyaltyPointActivity : LUModel
    {
		[JsonConverter(typeof(BackendDateTimeConverter))]
		public DateTime DateTime { get; set; }

		public int Points { get; set; }

		public Address Address { get; set; }

        public override string ToString()
        {
			return string.Format("[LoyaltyPointActivity: DateTime={0}, Points={1}, Address={2}]", DateTime, Points, Address);
        }
    }
}
