/*
 * Shows alerts as non-cancelable AlertDialogs built on the top activity, or on the application
 * context when no activity is on top. Each dialog keeps a local onDismissed delegate that starts
 * as null. A button handler first stores the dismissed callback for that button and then runs the
 * press callback. The dialog's DismissEvent runs whatever was stored, so a dismissed callback runs
 * only after the dialog has closed, and only the one for the button that closed it. The message
 * variant of the multi-option alert chains two dialogs: the list dialog is opened from the message
 * dialog's dismiss handler.
 */
using System;
using Android.App;
using Android.Content;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.Droid.Platform;
using QuasaDex.Misc.Core.Alerts;

namespace QuasaDex.Misc.Droid.Alerts
{
    /// <summary>
    /// Shows the alerts as AlertDialogs on the activity on top. A button's callback runs when it is
    /// pressed, its "dismissed" counterpart once the dialog has closed.
    /// </summary>
    public class NMAlertService : NMMainThreadDispatchingAlertService
    {
        /// <summary>
        /// May hold no activity, which is why Context falls back to the application context.
        /// </summary>
        private readonly IMvxAndroidCurrentTopActivity _topActivity;
        private readonly IMvxAndroidGlobals _androidGlobals;

        public NMAlertService(IMvxAndroidCurrentTopActivity topActivity, IMvxAndroidGlobals androidGlobals)
        {
            _topActivity = topActivity;
            _androidGlobals = androidGlobals;
        }

        /// <summary>
        /// Evaluated for each dialog, so every alert is built on whichever activity is on top at
        /// that moment.
        /// </summary>
        private Context Context => _topActivity.Activity ?? _androidGlobals.ApplicationContext;

        protected override void ShowInfoAlertOnMainThread(string title, string message, string buttonText,
            Action onConfirm, Action onDismissedWithConfirm)
        {
            // Stays null if the dialog closes any way other than its button, so then no dismissed
            // callback runs.
            Action onDismissed = null;
            var dialog = new AlertDialog.Builder(Context)
                .SetTitle(title)
                .SetMessage(message)
                .SetCancelable(false)
                .SetPositiveButton(buttonText, (sender, e) =>
                {
                    // Read by the DismissEvent handler after the dialog has closed, so
                    // onDismissedWithConfirm always runs after onConfirm.
                    onDismissed = onDismissedWithConfirm;
                    onConfirm?.Invoke();
                })
                .Create();
            // Attached after Create and before Show, so it is in place however the dialog closes.
            dialog.DismissEvent += (sender, e) => onDismissed?.Invoke();
            dialog.Show();
        }

        protected override void ShowConfirmationAlertOnMainThread(string title, string message, string buttonTextConfirm,
            string buttonTextDecline, Action onConfirm, Action onDecline, Action onDismissedWithConfirm,
            Action onDismissedWithDecline)
        {
            // Set by whichever button is pressed, so only the matching dismissed callback runs.
            Action onDismissed = null;
            var dialog = new AlertDialog.Builder(Context)
                .SetTitle(title)
                .SetMessage(message)
                .SetCancelable(false)
                .SetPositiveButton(buttonTextConfirm, (sender, e) =>
                {
                    onDismissed = onDismissedWithConfirm;
                    onConfirm?.Invoke();
                })
                .SetNegativeButton(buttonTextDecline, (sender, e) =>
                {
                    onDismissed = onDismissedWithDecline;
                    onDecline?.Invoke();
                })
                .Create();
            dialog.DismissEvent += (sender, e) => onDismissed?.Invoke();
            dialog.Show();
        }

        protected override void ShowMultiOptionAlertOnMainThread(string title, string[] buttonTexts, string buttonTextDecline,
            Action<int> onConfirm, Action onDecline, Action<int> onDismissedWithConfirm = null,
            Action onDismissedWithDecline = null)
        {
            // Without a message the list can be shown at once; ShowOptions adds the items, the
            // decline button and the callbacks to this titled builder.
            ShowOptions(new AlertDialog.Builder(Context).SetTitle(title), buttonTexts, buttonTextDecline, onConfirm, onDecline,
                onDismissedWithConfirm, onDismissedWithDecline);
        }

        /// <summary>
        /// An Android dialog shows either a message or a list, so the message comes first and the
        /// continue button opens the list of options.
        /// </summary>
        protected override void ShowMultiOptionAlertOnMainThread(string title, string message, string[] buttonTexts,
            string buttonTextDecline, Action<int> onConfirm, Action onDecline, Action<int> onDismissedWithConfirm = null,
            Action onDismissedWithDecline = null, string continueButtonText = "OK", string choiceDialogTitle = null)
        {
            // Holds what runs after the message dialog closes: opening the list, or the decline
            // dismissed callback.
            Action onDismissed = null;
            var dialog = new AlertDialog.Builder(Context)
                .SetTitle(title)
                .SetMessage(message)
                .SetCancelable(false)
                .SetPositiveButton(continueButtonText, (sender, e) =>
                {
                    // Continue runs no user callback; it only defers the list until the message
                    // dialog has closed, so the two dialogs are never on screen together. The
                    // list's title is choiceDialogTitle, or title when that is null: with title
                    // "Export" and no choiceDialogTitle, both dialogs read "Export".
                    onDismissed = () => ShowOptions(new AlertDialog.Builder(Context).SetTitle(choiceDialogTitle ?? title),
                        buttonTexts, buttonTextDecline, onConfirm, onDecline, onDismissedWithConfirm, onDismissedWithDecline);
                })
                .SetNegativeButton(buttonTextDecline, (sender, e) =>
                {
                    // Declining on the message dialog skips the list and ends the alert the same
                    // way the list's decline button would.
                    onDismissed = onDismissedWithDecline;
                    onDecline?.Invoke();
                })
                .Create();
            dialog.DismissEvent += (sender, e) => onDismissed?.Invoke();
            dialog.Show();
        }

        /// <summary>
        /// Turns a builder whose title is already set into a list dialog; the index given to the
        /// callbacks is the tapped entry's position in buttonTexts.
        /// </summary>
        private static void ShowOptions(AlertDialog.Builder builder, string[] buttonTexts, string buttonTextDecline,
            Action<int> onConfirm, Action onDecline, Action<int> onDismissedWithConfirm, Action onDismissedWithDecline)
        {
            Action onDismissed = null;
            var dialog = builder
                .SetCancelable(false)
                .SetItems(buttonTexts, (sender, e) =>
                {
                    // Read once so the deferred closure keeps the tapped index, e.g. 2 for the
                    // third entry, and not the event args.
                    var which = e.Which;
                    onDismissed = () => onDismissedWithConfirm?.Invoke(which);
                    onConfirm?.Invoke(which);
                })
                .SetNegativeButton(buttonTextDecline, (sender, e) =>
                {
                    onDismissed = onDismissedWithDecline;
                    onDecline?.Invoke();
                })
                .Create();
            dialog.DismissEvent += (sender, e) => onDismissed?.Invoke();
            dialog.Show();
        }
    }
}
