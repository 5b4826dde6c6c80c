namespace ObriVex.Core
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class LoyaltyPointHistory : LUModel
    {
		/// <summary>
		/// Gets or sets the loyalty point activities arranged chronologically descending.
		/// </summary>
		/// <value>The loyalty point activities.</value>
		public IList<LoyaltyPointActivity> LoyaltyPointActivities { get; set; }

        [JsonConverter(typeof(BackendDateTimeConverter))]
        public DateTime? ExpiryDate { get; set; }

        public int? ExpiryPoints { get; set; }

        /// <summary>
        /// Both values must be present. If either is null, there are no expiring points to report.
        /// </summary>
        [JsonIgnore]
        public bool HasExpiringPoints
        {
            get
            {
                return this.ExpiryDate != null && this.ExpiryPoints != null;
            }
        }
    }
}
