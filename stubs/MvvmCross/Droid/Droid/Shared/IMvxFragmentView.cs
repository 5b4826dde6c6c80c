// Stand-in for MvvmCross.Droid.Shared.Fragments.IMvxFragmentView: a fragment that is a bound view of a view model
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.Views;

namespace MvvmCross.Droid.Shared.Fragments
{
    public interface IMvxFragmentView : IMvxBindingContextOwner, IMvxView
    {
    }
}
