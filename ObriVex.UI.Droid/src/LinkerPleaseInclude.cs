using System;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Text;
using Android.Views;
using Android.Widget;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// This class is here for a single purpose - to make sure that the linker
    /// includes particular types that are used in our Xml layout files.
    ///
    /// If we can make all the binding syntax into C# code then we can lose this class
    /// </summary>
    public class LinkerPleaseInclude
    {
        /// <summary>
        /// None of these methods is meant to be called; they only reference members so the linker
        /// keeps them for bindings written in the layouts.
        /// </summary>
        public void Include(Button button)
        {
            button.Click += (s, e) => button.Text = button.Text + "";
        }

        public void Include(ImageButton button)
        {
            button.Click += (s, e) => button.ContentDescription = button.ContentDescription + "";
        }

        private void IncludeVisibility(View widget)
        {
            // Only reads and writes Visibility so the property is kept; the value itself is
            // meaningless.
            widget.Visibility = widget.Visibility + 1;
        }

        public void Include(CheckBox checkBox)
        {
            checkBox.CheckedChange += (sender, args) => checkBox.Checked = !checkBox.Checked;
        }

        public void Include(View view)
        {
            view.Click += (s, e) => view.ContentDescription = view.ContentDescription + "";
        }

        public void Include(TextView text)
        {
            text.AfterTextChanged += (sender, args) => text.Text = text.Text + "";
            text.Hint = text.Hint + "";
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) => cb.Checked = !cb.Checked;
        }

        public void Include(SeekBar sb)
        {
            sb.ProgressChanged += (sender, args) => sb.Progress = sb.Progress + 1;
        }

        public void Include(INotifyCollectionChanged changed)
        {
            changed.CollectionChanged +=
                (s, e) =>
                {
                    // The format string only touches each event argument property so that none of
                    // them is stripped.
                    var test = string.Format("{0}{1}{2}{3}{4}", e.Action, e.NewItems, e.NewStartingIndex, e.OldItems, e.OldStartingIndex);
                };
        }

        public void Include(ICommand command)
        {
            // Kept so CanExecuteChanged and Execute survive linking for command bindings.
            command.CanExecuteChanged += (s, e) => { if (command.CanExecute(null)) command.Execute(null); };
        }
    }
}
