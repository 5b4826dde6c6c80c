// Stand-in for Android.App dialogs and the platform fragments of Mono.Android: a shown dialog is printed and waits in AndroidDevice.Dialogs for a button press.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Android.App
{
    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public bool IsShowing { get; private set; }

        public bool Cancelable { get; private set; } = true;

        public event EventHandler CancelEvent;

        public event EventHandler DismissEvent;

        public void SetCancelable(bool flag) => Cancelable = flag;

        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            AndroidDevice.Dialogs.Add(this);
            AndroidDevice.Show("dialog", Describe());
        }

        protected virtual string Describe() => GetType().Name;

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            AndroidDevice.Dialogs.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        // Its window is removed without a dismiss.
        internal void Close()
        {
            IsShowing = false;
            AndroidDevice.Dialogs.Remove(this);
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }
    }

    public class AlertDialog : Dialog
    {
        readonly Dictionary<DialogButtonType, Button> _buttons = new Dictionary<DialogButtonType, Button>();

        protected AlertDialog(Context context) : base(context)
        {
        }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public void SetTitle(string title) => Title = title;

        public void SetMessage(string message) => Message = message;

        // Pressing the button runs its handler and closes the dialog, as on the device.
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Text = text };
            button.Click += (sender, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(whichButton));
                Dismiss();
            };
            _buttons[(DialogButtonType)whichButton] = button;
        }

        public string[] Items { get; private set; }

        EventHandler<DialogClickEventArgs> _itemHandler;

        public void SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
        {
            Items = items;
            _itemHandler = handler;
        }

        // A tap on a list item: runs the handler with its index and closes the dialog.
        public void ChooseItem(int which)
        {
            _itemHandler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }

        public Button GetButton(int whichButton) => _buttons.GetValueOrDefault((DialogButtonType)whichButton);

        protected override string Describe()
        {
            var buttons = _buttons.OrderBy(b => -(int)b.Key).Select(b => $"[{b.Key}: {b.Value.Text}]");
            var items = Items?.Select((item, index) => $"{index}) {item}") ?? Enumerable.Empty<string>();
            return $"{Title}: {Message} {string.Join(" ", items.Concat(buttons))}".Trim();
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog _dialog;

            public Builder(Context context)
            {
                _dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title)
            {
                _dialog.SetTitle(title);
                return this;
            }

            public Builder SetMessage(string message)
            {
                _dialog.SetMessage(message);
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                _dialog.SetCancelable(cancelable);
                return this;
            }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.SetItems(items, handler);
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, text, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, text, handler);

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Neutral, text, handler);

            Builder Button(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.SetButton((int)which, text, handler);
                return this;
            }

            /// <summary>
            /// Returns the same dialog the builder has been filling on every call; Android's Create
            /// builds a new dialog each time.
            /// </summary>
            public AlertDialog Create() => _dialog;

            public AlertDialog Show()
            {
                _dialog.Show();
                return _dialog;
            }
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
        {
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, month, dayOfMonth);
            SetButton((int)DialogButtonType.Positive, "OK", (sender, e) =>
                listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
            SetButton((int)DialogButtonType.Negative, "Cancel", null);
        }

        public DatePicker DatePicker { get; }

        protected override string Describe() => $"date {DatePicker.Year:0000}-{DatePicker.Month + 1:00}-{DatePicker.DayOfMonth:00} " + base.Describe();

        public interface IOnDateSetListener : Runtime.IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }

        public Bundle Arguments { get; set; }

        public string Tag { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnDestroy()
        {
        }
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        /// <summary>
        /// Adds the fragment and runs OnCreate, OnCreateDialog and the dialog's Show before
        /// returning; Android commits the fragment transaction asynchronously, so these run after
        /// Show returns.
        /// </summary>
        public virtual void Show(FragmentManager manager, string tag)
        {
            manager.Add(this, tag);
            Dialog = OnCreateDialog(null);
            Dialog.DismissEvent += (sender, e) => manager.Remove(this);
            Dialog.Show();
        }

        public virtual void Dismiss() => Dialog?.Dismiss();
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity _activity;
        readonly List<Fragment> _fragments = new List<Fragment>();

        internal FragmentManager(Activity activity)
        {
            _activity = activity;
        }

        public Fragment FindFragmentByTag(string tag) => _fragments.LastOrDefault(f => f.Tag == tag);

        internal void Add(Fragment fragment, string tag)
        {
            fragment.Activity = _activity;
            fragment.Tag = tag;
            _fragments.Add(fragment);
            fragment.OnCreate(null);
        }

        internal void Remove(Fragment fragment)
        {
            if (_fragments.Remove(fragment)) fragment.OnDestroy();
        }
    }
}
