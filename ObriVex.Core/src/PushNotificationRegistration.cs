/*
 * Request body that registers a push token with the backend, together with the device's platform.
 */
using System;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Version;

namespace ObriVex.Core
{
  public class PushNotificationRegistration : LUModel
  {
    public PushNotificationRegistration() { }
    [JsonProperty(PropertyName = "pushToken")]
    public String PushToken { get; set; }

    /// <summary>
    /// Computed at serialization time from the device platform. iOS maps to iOS, and any other
    /// platform to Android. The converter writes the enum name rather than its number.
    /// </summary>
    [JsonProperty(PropertyName = "operationSystem")]
    [JsonConverter(typeof(StringEnumConverter))]
    public PushNotificationEnvironment OperationSystem
      => Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS ?
        PushNotificationEnvironment.iOS : PushNotificationEnvironment.Android;
  }
}
