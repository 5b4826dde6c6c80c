namespace QuasaDex.Notifications.Firebase.Core
{
    /// <summary>
    /// Represents which envirnoment Firebase Cloud Messaging service running at.
    /// </summary>
    public enum NMFirebaseCloudMessagingEnvironment
    {
        /// <summary>
        /// Production is the zero value, so an unset environment means Production.
        /// </summary>
        Production = 0,
        Development = 1
    }
}
