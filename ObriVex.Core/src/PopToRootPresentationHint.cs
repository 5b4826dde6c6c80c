/*
 * Presentation hint that carries whether popping to the root should animate, which defaults to
 * true.
 */
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
    public class PopToRootPresentationHint: MvxPresentationHint
    {
        public PopToRootPresentationHint(bool animated = true)
        {
            Animated = animated;
        }

        public bool Animated { get; private set; }
    }
}
