/*
 * Two broadcast receivers for notification intents, one for the click action and one for the show
 * action. Each inherits all of its handling from its base class. Each registers an intent filter
 * that requires its action plus a data URI with the given scheme, the host "notification", and a
 * path of "guid" or one matching "/guid/.*". The values are constants because attribute arguments
 * must be compile-time constants.
 */
using Android.App;
using Android.Content;
using QuasaDex.Notifications.Core;
using QuasaDex.Notifications.Droid;

namespace ObriVex.UI.Droid
{
	[BroadcastReceiver]
	[IntentFilter (
            new[] { IntentFilterAction }, 
            DataScheme = IntentFilterDataScheme, 
            DataHost = IntentFilterDataHost, 
            DataPath = IntentFilterDataPath, 
            DataPathPattern = IntentFilterDataPathPattern
    )]
	public class ClickNotificationBroadcastReceiver : NMClickNotificationBroadcastReceiver
	{
		// Intents must carry this action to reach the click receiver.
		const string IntentFilterAction = "CLICK_NOTIFICATION";
		const string IntentFilterDataScheme = "x-briberix";
		const string IntentFilterDataHost = "notification";
		const string IntentFilterDataPath = "guid";
		// Matches any path that starts with "/guid/", such as "/guid/abc".
		const string IntentFilterDataPathPattern = "/guid/.*";
    }


	[BroadcastReceiver]
	[IntentFilter (
            new[] { IntentFilterAction }, 
            DataScheme = IntentFilterDataScheme, 
            DataHost = IntentFilterDataHost, 
            DataPath = IntentFilterDataPath, 
            DataPathPattern = IntentFilterDataPathPattern
    )]
	public class ShowNotificationBroadcastReceiver : NMShowNotificationBroadcastReceiver
	{
		// Same data filter as the click receiver, but for the show action.
		const string IntentFilterAction = "SHOW_NOTIFICATION";
		const string IntentFilterDataScheme = "x-briberix";
		const string IntentFilterDataHost = "notification";
		const string IntentFilterDataPath = "guid";
		const string IntentFilterDataPathPattern = "/guid/.*";
    }
}
