/*
 * Help-screen row holding a block of instruction text in Details, which notifies bindings when
 * set. The separator flag comes from HelpViewItem.
 */
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using ObriVex.Core;
namespace ObriVex.Core
{
    public class HelpInstructionViewItem : HelpViewItem
    { 
        private string _details;
        public string Details
        { 
            get
            { 
                return _details; 
            }
            set
            { 
                _details = value;
                this.RaisePropertyChanged(() => Details);
            }
        }
    }
}
