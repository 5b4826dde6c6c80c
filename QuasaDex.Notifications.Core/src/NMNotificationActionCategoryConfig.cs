/*
 * Groups actions under one category identifier; Actions may be null, and action lookup skips it.
 */
using System.Collections.Generic;

namespace QuasaDex.Notifications.Core
{
    public class NMNotificationActionCategoryConfig
    {
        public string Identifier { get; set; }
        public IList<NMNotificationActionConfig> Actions { get; set; }
    }
}
