/*
 * Holds a postal address and a phone number exchanged as JSON, with a one-line display form and a
 * bracketed dump of all fields.
 */
namespace ObriVex.Core
{
    using System;
    using Newtonsoft.Json;

    public class Address : LUModel
	{
		public String Street { get; set; }

		public String StreetNumber { get; set; }

		public String City { get; set; }

		public String Zip { get; set; }

		/// <summary>
		/// The phone number is read and written under the JSON key "mobile".
		/// </summary>
		[JsonProperty(PropertyName = "mobile")]
		public String Phone { get; set; }

		[JsonIgnore]
		public string FullAddress { get { return $"{Street} {StreetNumber}, {Zip} {City}";} }

		public override String ToString()
		{
			return $"[CustomerAddress: Street={Street}, StreetNumber={StreetNumber}, City={City}, Zip={Zip}, Phone={Phone}]";
		}
    }
}
