/*
 * Declares the alert dialogs the app can show: an info alert with one button, a confirm/decline
 * alert, and two multi-option forms whose callbacks receive an int.
 */
namespace QuasaDex.Misc.Core.Alerts
{
    public interface INMAlertService
    {
        void ShowInfoAlert(string title, string message, string buttonText = "OK", System.Action onConfirm = null,
            System.Action onDismissedWithConfirm = null);

        void ShowConfirmationAlert(string title, string message, string buttonTextConfirm, string buttonTextDecline,
            System.Action onConfirm, System.Action onDecline, System.Action onDismissedWithConfirm = null,
            System.Action onDismissedWithDecline = null);

        void ShowMultiOptionAlert(string title, string[] buttonTexts, string buttonTextDecline,
            System.Action<int> onConfirm, System.Action onDecline, System.Action<int> onDismissedWithConfirm = null,
            System.Action onDismissedWithDecline = null);

        /// <summary>
        /// Extends the first multi-option form with a message, a continueButtonText that defaults
        /// to "OK", and a choiceDialogTitle that defaults to null.
        /// </summary>
        void ShowMultiOptionAlert(string title, string message, string[] buttonTexts, string buttonTextDecline,
            System.Action<int> onConfirm, System.Action onDecline, System.Action<int> onDismissedWithConfirm = null,
            System.Action onDismissedWithDecline = null, string continueButtonText = "OK", string choiceDialogTitle = null);
    }
}
