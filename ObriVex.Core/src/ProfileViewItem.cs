/*
 * Base profile-list row holding HasSeparator, which starts true, unlike HelpViewItem's, and raises
 * a change notification when changed.
 */
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
    public class ProfileViewItem : MvxNotifyPropertyChanged
    {
        private bool _hasSeparator = true;

        public bool HasSeparator
        {
            get {
                return _hasSeparator;
            }
            set {
                _hasSeparator = value;
                this.RaisePropertyChanged(() => HasSeparator);            
            }
        }
    }
}
