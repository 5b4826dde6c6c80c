namespace QuasaDex.Notifications.Firebase.Core
{
    /// <summary>
    /// Represents an interface to manage Firebase Cloud Messaging service.
    /// </summary>
    public interface INMFirebaseCloudMessagingService
    {
        /// <summary>
        /// Initialize the specified environment.
        /// </summary>
        /// <param name="environment">Environment.</param>
        void Initialize(NMFirebaseCloudMessagingEnvironment environment);

        /// <summary>
        /// Notifies the token changed, if there is any.
        /// iOS issue: https://github.com/xamarin/GoogleApisForiOSComponents/issues/262
        /// </summary>
        void NotifyTokenChanged();

        /// <summary>
        /// Gets the environment.
        /// </summary>
        /// <value>The environment.</value>
        NMFirebaseCloudMessagingEnvironment Environment { get; }

        /// <summary>
        /// Subscribes to topic.
        /// </summary>
        /// <param name="topic">Topic.</param>
        void SubscribeToTopic(string topic);
        /// <summary>
        /// Unsubscribes from topic.
        /// </summary>
        /// <param name="topic">Topic.</param>
        void UnsubscribeFromTopic(string topic);
    }
}
