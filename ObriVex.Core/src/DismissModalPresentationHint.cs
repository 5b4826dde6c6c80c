using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
    /// <summary>
    /// This dismiss the modal 
    /// </summary>
    public class DismissModalPresentationHint : MvxPresentationHint
    {
        public DismissModalPresentationHint()
        {
        }
    }
}
