/*
 * Empty generic base for fragments bound to an NMViewModel subtype.
 */
using QuasaDex.MvvmCross.Core;
using QuasaDex.MvvmCross.Droid;

namespace ObriVex.UI.Droid
{
    public abstract class LUFragment<TViewModel> : NMSupportFragment<TViewModel>
        where TViewModel : NMViewModel
    {
    }
}
