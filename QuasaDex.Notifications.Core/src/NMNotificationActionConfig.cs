/*
 * One notification action, which the configuration service finds by Identifier across all
 * categories.
 */
namespace QuasaDex.Notifications.Core
{
    public class NMNotificationActionConfig
    {
        public string Identifier { get; set; }
        public string Title { get; set; }
        public bool IsPerformedInBackground { get; set; }
        public int AndroidIconResourceId { get; set; }
    }
}
