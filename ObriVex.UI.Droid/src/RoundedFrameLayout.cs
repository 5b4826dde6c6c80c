/*
 * A FrameLayout that draws its children inside an oval clip fitted to its measured bounds, so
 * square content appears as a circle.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace ObriVex.UI.Droid
{
    [Register("obrivex.ui.droid.RoundedFrameLayout")]
    public class RoundedFrameLayout : FrameLayout
    {
        public RoundedFrameLayout(Context context)
            : base(context)
        {
            Initialize();
        }

        public RoundedFrameLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        public RoundedFrameLayout(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Software rendering keeps the path clip in DispatchDraw working on devices where
            // hardware canvases do not support clipping to a path.
            SetLayerType(LayerType.Software, null);
        }

        protected override void DispatchDraw(Canvas canvas)
        {
            // Save and Restore bracket the clip so that it affects only the children drawn by
            // base.DispatchDraw.
            canvas.Save();
            Path clipPath = new Path();
            clipPath.AddOval(new RectF(0, 0, MeasuredWidth, MeasuredHeight), Path.Direction.Cw);
            canvas.ClipPath(clipPath);
            base.DispatchDraw(canvas);
            canvas.Restore();
        }
    }
}
