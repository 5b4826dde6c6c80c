/*
 * Coordinator layout behavior that slides a floating action button out of view while content
 * scrolls down and brings it back when content scrolls up. It asks for vertical nested scroll
 * events and, on each one, moves the button down by its height plus its bottom margin, or back to
 * zero, with a linear animation. Show resets the translation of a relative layout, coordinator
 * layout or floating action button.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Util;
using Android.Views.Animations;
using Android.Views;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Register gives the Java name that layout XML uses to refer to this behavior.
    /// </summary>
    [Register("obrivex.ui.droid.ScrollAwareFABBehavior")]
    public class ScrollAwareFABBehavior : CoordinatorLayout.Behavior
    {

        /// <summary>
        /// This constructor is the one used when the behavior is created from XML attributes.
        /// </summary>
        public ScrollAwareFABBehavior(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View directTargetChild, View target, int nestedScrollAxes)
        {
             // Returning true subscribes to the rest of this scroll; other axes go to the base
             // class to decide.
             return nestedScrollAxes == ViewCompat.ScrollAxisVertical || base.OnStartNestedScroll(coordinatorLayout, child, directTargetChild, target, nestedScrollAxes);
        }

        public override void OnNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed)
        {
            base.OnNestedScroll(coordinatorLayout, child, target, dxConsumed, dyConsumed, dxUnconsumed, dyUnconsumed);
            // The behavior expects to be attached to a FloatingActionButton.
            var view = child.JavaCast<FloatingActionButton>();
            // Only the consumed distance counts: positive means the content moved as the user
            // scrolled down. A dyConsumed of 0 leaves the button where it is.
            if (dyConsumed > 0)
            {
                var layoutParams = (CoordinatorLayout.LayoutParams)view.LayoutParameters;
                int fabMargin = layoutParams.BottomMargin;
                // For example, a height of 56 and a margin of 16 move the button 72 pixels down,
                // just past the bottom edge.
                view.Animate().TranslationY(view.Height + fabMargin).SetInterpolator(new LinearInterpolator()).Start();

            }
            else if (dyConsumed < 0)
            {
                view.Animate().TranslationY(0).SetInterpolator(new LinearInterpolator()).Start();
            }
        }

        public void Show(View floatingActionButtonChild)
        {
            View view = null;

            // Other view types are ignored and leave view null, so nothing is animated.
            if (floatingActionButtonChild is Android.Widget.RelativeLayout)
            {
                view = floatingActionButtonChild.JavaCast<Android.Widget.RelativeLayout>();
            }
            else if (floatingActionButtonChild is CoordinatorLayout)
            {
                view = floatingActionButtonChild.JavaCast<CoordinatorLayout>();
            }
            else if (floatingActionButtonChild is FloatingActionButton)
            {
                view = floatingActionButtonChild.JavaCast<FloatingActionButton>();
            }

            if (view != null)
            {
                view.Animate().TranslationY(0).SetInterpolator(new LinearInterpolator()).Start();
            }
        }
    }
}
