/*
 * Request body carrying the three opt-in flags, serialized under the camel-case JSON names given
 * by the attributes.
 */
using QuasaDex.Misc.Core;

namespace ObriVex.Core
{
  public class CustomerOptInUpdate : LUModel
  {
    public CustomerOptInUpdate() { }

    [Newtonsoft.Json.JsonProperty(PropertyName = "generalOptin")]
    public bool GeneralOptin { get; set; }

    [Newtonsoft.Json.JsonProperty(PropertyName = "promotionOptin")]
    public bool PromotionOptin { get; set; }

    [Newtonsoft.Json.JsonProperty(PropertyName = "pushOptin")]
    public bool PushOptin { get; set; }
  }
}
