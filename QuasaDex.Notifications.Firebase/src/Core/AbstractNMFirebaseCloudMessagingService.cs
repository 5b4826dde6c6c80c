namespace QuasaDex.Notifications.Firebase.Core
{
    /// <summary>
    /// Abstract methods for NMFirebaseCloudMessagingService implementation.
    /// </summary>
    public abstract class AbstractNMFirebaseCloudMessagingService : INMFirebaseCloudMessagingService
    {
        /// <summary>
        /// Gets the environment.
        /// </summary>
        /// <value>The environment.</value>
        public NMFirebaseCloudMessagingEnvironment Environment { get; private set; }
        /// <summary>
        /// Subscribes to topic.
        /// </summary>
        /// <param name="topic">Topic.</param>
        public abstract void SubscribeToTopic(string topic);
        /// <summary>
        /// Unsubscribes from topic.
        /// </summary>
        /// <param name="topic">Topic.</param>
        public abstract void UnsubscribeFromTopic(string topic);
        /// <summary>
        /// Initialize the specified environment.
        /// </summary>
        /// <param name="environment">Environment.</param>
        public virtual void Initialize(NMFirebaseCloudMessagingEnvironment environment)
        {
            // Setter is private, so overrides that skip the base call leave Environment at its
            // default, Production.
            Environment = environment;
        }
        /// <summary>
        /// Does nothing by default; platform subclasses override it to push a pending token change,
        /// and callers may invoke it at any time.
        /// </summary>
        public virtual void NotifyTokenChanged() { }
    }
}
