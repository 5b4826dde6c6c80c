/*
 * Base push service that gets a platform push identifier, registers it with a backend and keeps
 * both the latest and the registered identifier in user preferences. Register awaits a
 * TaskCompletionSource that the subclass flow completes through the success or failure callback.
 * Callers arriving while a flow runs share one pending task under a lock. Register and Unregister
 * each publish a message after the backend call succeeds.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Data.Core.UserPreferences;

namespace QuasaDex.Notifications.Core.PushNotifications
{
    public abstract class AbstractNMPushNotificationService : INMPushNotificationService
    {
        /// <summary>
        /// One key holds the identifier last got from the platform, the other the one the backend
        /// accepted.
        /// </summary>
        private const String PushIdentifierKey = "PushIdentifierKey";
        private const String RegisteredPushIdentifierKey = "RegisteredPushIdentifierKey";

        protected readonly INMUserPreferencesService _userPreferencesService;
		protected readonly IMvxMessenger _messenger;

		/// <summary>
		/// Non-null only while a platform flow is pending; every caller in that time awaits the
		/// same task.
		/// </summary>
		TaskCompletionSource<String> _registrationFlowTaskCompletionSource;
		object _registrationFlowLock;

		protected AbstractNMPushNotificationService(INMUserPreferencesService userPreferencesService, IMvxMessenger messenger)
		{
            _registrationFlowLock = new Object();

			_userPreferencesService = userPreferencesService;
            _messenger = messenger;
        }

        INMPushBackendService PushBackendService
        {
            // Resolved on each access, so a backend must be registered before Register or
            // Unregister runs.
            get { return Mvx.Resolve<INMPushBackendService>(); }
        }

        String PushIdentifier 
        {
            get 
            {
                return _userPreferencesService.GetString(PushIdentifierKey);
            }
            set 
            {
                _userPreferencesService.PutString(PushIdentifierKey, value);            
            }
        }

        public String RegisteredPushIdentifier
        {
            get
            {
                return _userPreferencesService.GetString(RegisteredPushIdentifierKey);
            }
            set
            {
                _userPreferencesService.PutString(RegisteredPushIdentifierKey, value);
            }
        }

        public abstract NMNotificationAuthorizationStatus AuthorizationStatus { get; }

        public Boolean IsRegistered
        {
            get
            {
                // Example: registered "a" with a new token "b" gives false, so Register sends "b";
                // with "a" again nothing is sent unless forced.
                return RegisteredPushIdentifier != null && PushIdentifier == RegisteredPushIdentifier;
            }
        }

        public async Task Register(Boolean forceReregisterWithSameToken = false)
        {
            PushIdentifier = await GetPushIdentifier();

            if (!IsRegistered | forceReregisterWithSameToken)
            {
                await PushBackendService.RegisterPushIdentifier(PushIdentifier);

                // Set only after the backend call returns; if it throws, the old value stays and
                // no message is published.
                RegisteredPushIdentifier = PushIdentifier;
				_messenger.Publish<NMRemoteNotificationRegistrationFinishedMessage>(new NMRemoteNotificationRegistrationFinishedMessage(this, PushIdentifier));
            }
        }

        public async Task Unregister()
        {
            if (IsRegistered)
            {
                await PushBackendService.UnregisterPushIdentifier(RegisteredPushIdentifier);

                RegisteredPushIdentifier = null;
				_messenger.Publish<NMRemoteNotificationUnregistrationFinishedMessage>(new NMRemoteNotificationUnregistrationFinishedMessage(this));
            }
        }
        

        Task<String> GetPushIdentifier()
        {
            lock (_registrationFlowLock)
            {
                if (_registrationFlowTaskCompletionSource == null)
                {
                    _registrationFlowTaskCompletionSource = new TaskCompletionSource<String>();

                    // The thread pool keeps a flow that completes at once from clearing the field
                    // before this method returns its task.
                    Task.Run(() => { 
                        StartPushRegistrationFlow();
                    });
                }

                return _registrationFlowTaskCompletionSource.Task;
            }
        }

        protected Boolean IsRegistrationFlowStarted
        {
            get
            {
                return _registrationFlowTaskCompletionSource != null;
            }
        }

        /// <summary>
        /// Subclasses must end each flow by calling one of the two callbacks below exactly once, or
        /// awaiting callers never resume.
        /// </summary>
        protected abstract void StartPushRegistrationFlow();

        protected void OnPushRegistrationFlowDidSucceedWithPushIdentifier(String pushIdentifier)
        {
            lock (_registrationFlowLock)
            {
                _registrationFlowTaskCompletionSource.SetResult(pushIdentifier);
                // Cleared under the lock so the next Register starts a fresh flow.
                _registrationFlowTaskCompletionSource = null;
            }
        }

        protected void OnPushRegistrationFlowDidFailWithException(Exception exception)
        {
            lock (_registrationFlowLock)
            {
                // Surfaces from the await in Register, which then stores and publishes nothing.
                _registrationFlowTaskCompletionSource.SetException(exception);
                _registrationFlowTaskCompletionSource = null;
            }
        }
    }
}
