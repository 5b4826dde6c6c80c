/*
 * Model holding a product string, read from and written to the JSON key "product".
 */
using QuasaDex.Data.Core;
using Newtonsoft.Json;


namespace ObriVex.Core
{
    public class TopRewardProductCount : LUModel
    {
        [JsonProperty(PropertyName = "product")]
        public string Product { get; set; }

        public TopRewardProductCount()
        {
        }
    }
}
