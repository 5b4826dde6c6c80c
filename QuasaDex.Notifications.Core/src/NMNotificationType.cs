/*
 * Source of a notification; Unknown is the enum's default value.
 */
namespace QuasaDex.Notifications.Core
{
    public enum NMNotificationType
    {
        Unknown,
        Local,
        Push
    }
}
