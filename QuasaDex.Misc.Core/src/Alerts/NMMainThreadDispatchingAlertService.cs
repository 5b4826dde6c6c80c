/*
 * Implements the alert interface by forwarding each public call to a protected abstract
 * counterpart that runs on the main thread. Each public method resolves MvvmCross's
 * IMvxMainThreadDispatcher through Mvx.Resolve. It then queues a lambda that passes every argument
 * on unchanged, so platform subclasses only write the dialog code. A dispatcher must be registered
 * before any alert is requested. The public methods return void, so the user's answer reaches
 * callers only through the callbacks.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace QuasaDex.Misc.Core.Alerts
{
    public abstract class NMMainThreadDispatchingAlertService : INMAlertService
    {
        public void ShowInfoAlert(string title, string message, string buttonText = "OK", System.Action onConfirm = null,
            System.Action onDismissedWithConfirm = null)
        {
            // The dispatcher is resolved on every call rather than cached, so a dispatcher
            // registered after this object was built is still found.
            var dispatcher = Mvx.Resolve<IMvxMainThreadDispatcher>();
            dispatcher.RequestMainThreadAction(
                () => ShowInfoAlertOnMainThread(title, message, buttonText, onConfirm, onDismissedWithConfirm));
        }

        public void ShowConfirmationAlert(string title, string message, string buttonTextConfirm, string buttonTextDecline,
            System.Action onConfirm, System.Action onDecline, System.Action onDismissedWithConfirm = null,
            System.Action onDismissedWithDecline = null)
        {
            var dispatcher = Mvx.Resolve<IMvxMainThreadDispatcher>();
            dispatcher.RequestMainThreadAction(
                () =>
                    ShowConfirmationAlertOnMainThread(title, message, buttonTextConfirm, buttonTextDecline, onConfirm, onDecline,
                        onDismissedWithConfirm, onDismissedWithDecline));
        }

        public void ShowMultiOptionAlert(string title, string[] buttonTexts, string buttonTextDecline,
            System.Action<int> onConfirm, System.Action onDecline, System.Action<int> onDismissedWithConfirm = null,
            System.Action onDismissedWithDecline = null)
        {
            var dispatcher = Mvx.Resolve<IMvxMainThreadDispatcher>();
            dispatcher.RequestMainThreadAction(
                () =>
                    ShowMultiOptionAlertOnMainThread(title, buttonTexts, buttonTextDecline, onConfirm, onDecline,
                        onDismissedWithConfirm,
                        onDismissedWithDecline));
        }

        public void ShowMultiOptionAlert(string title, string message, string[] buttonTexts, string buttonTextDecline,
            System.Action<int> onConfirm, System.Action onDecline, System.Action<int> onDismissedWithConfirm = null,
            System.Action onDismissedWithDecline = null, string continueButtonText = "OK", string choiceDialogTitle = null)
        {
            var dispatcher = Mvx.Resolve<IMvxMainThreadDispatcher>();
            // The lambda captures buttonTexts by reference, so changes to that array before the
            // queued action runs show up in the alert.
            dispatcher.RequestMainThreadAction(
                () =>
                    ShowMultiOptionAlertOnMainThread(title, message, buttonTexts, buttonTextDecline, onConfirm, onDecline,
                        onDismissedWithConfirm, onDismissedWithDecline, continueButtonText, choiceDialogTitle));
        }

        /// <summary>
        /// When reached through ShowInfoAlert this runs on the main thread, via the dispatcher.
        /// </summary>
        protected abstract void ShowInfoAlertOnMainThread(string title, string message, string buttonText,
            System.Action onConfirm, System.Action onDismissedWithConfirm);

        protected abstract void ShowConfirmationAlertOnMainThread(string title, string message, string buttonTextConfirm,
            string buttonTextDecline, System.Action onConfirm, System.Action onDecline, System.Action onDismissedWithConfirm,
            System.Action onDismissedWithDecline);

        /// <summary>
        /// The defaults on these abstract overloads matter only for direct calls from subclasses,
        /// because the public wrappers pass every argument explicitly.
        /// </summary>
        protected abstract void ShowMultiOptionAlertOnMainThread(string title, string[] buttonTexts, string buttonTextDecline,
            System.Action<int> onConfirm, System.Action onDecline, System.Action<int> onDismissedWithConfirm = null,
            System.Action onDismissedWithDecline = null);

        protected abstract void ShowMultiOptionAlertOnMainThread(string title, string message, string[] buttonTexts,
            string buttonTextDecline, System.Action<int> onConfirm, System.Action onDecline,
            System.Action<int> onDismissedWithConfirm = null, System.Action onDismissedWithDecline = null,
            string continueButtonText = "OK", string choiceDialogTitle = null);
    }
}
