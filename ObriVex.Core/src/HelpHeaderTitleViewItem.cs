/*
 * Help-screen row holding a title string. Setting Title raises a change notification, and the
 * separator flag comes from HelpViewItem.
 */
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using ObriVex.Core;
namespace ObriVex.Core
{
    public class HelpHeaderTitleViewItem : HelpViewItem
    {
        private string _title;
        public string Title
        {
            get
            { 
                return _title; 
            }
            set
            { 
                _title = value;
                this.RaisePropertyChanged(() => Title);
            }
        }
    }
}
