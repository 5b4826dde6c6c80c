/*
 * Serializable record of one local notification, mapped to fixed lower-case JSON names; each new
 * instance gets a fresh Guid, which Json.NET replaces with the stored value when it deserializes
 * one.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuasaDex.Notifications.Droid.LocalNotifications
{
    public class NMLocalNotification
    {
        [JsonProperty(PropertyName = "dateTime")]
        public DateTime DateTime { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "categoryIdentifier")]
        public string CategoryIdentifier { get; set; }

        [JsonProperty(PropertyName = "userInfo")]
        public IDictionary<string, string> UserInfo { get; set; }

        [JsonProperty(PropertyName = "guid")]
        public Guid Guid { get; set; } = Guid.NewGuid();
    }
}
