/*
 * Base type for the help-screen rows, holding only the HasSeparator flag. The flag starts false
 * and raises a change notification when set.
 */
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using ObriVex.Core;
namespace ObriVex.Core
{
    public class HelpViewItem : MvxNotifyPropertyChanged
    {
        private bool _hasSeparator;
        public bool HasSeparator
        { 
            get
            { 
                return _hasSeparator; 
            }
            set
            { 
                _hasSeparator = value;
                this.RaisePropertyChanged(() => HasSeparator);
            }
        }
    }
}
