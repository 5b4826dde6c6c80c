/*
 * Draws falling snow. SnowView builds a set of SnowFlake objects whenever its size changes. On
 * each draw it moves and paints every flake, then posts a delayed main-thread Invalidate that
 * causes the next draw, so the animation keeps itself running. Each flake holds an integer
 * position, a heading near straight down, a step length and one randomly chosen resized copy of
 * shared static bitmaps, and it returns above the top edge once it leaves the bounds.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using ObriVex.Core;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using System.Threading.Tasks;
using System;
using Android.Runtime;

namespace ObriVex.UI.Droid
{
    [Register("obrivex.ui.droid.SnowView")]
    public class SnowView : View
    {
        private SnowFlake[] _snowflakes;

        /// <summary>
        /// Computed once from the application's display density: density 2.625 rounds to 3, giving
        /// 18 flakes. Math.Round rounds halves to even, so 2.5 gives 2 and 12 flakes.
        /// </summary>
        private static int NumberOfSnowFlakes = 6 *
                 (int)Math.Round(Android.App.Application.Context.Resources.DisplayMetrics.Density);

        private static int SnowingDelay = 2;

        public SnowView(Context context) : base(context)
        {
            
        }

        public SnowView(Context context, IAttributeSet attrs) : base (context, attrs)
        {
            
        }

        public SnowView(Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
        {
            
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            // Android reports a size before the first draw, and OnDraw depends on that because
            // _snowflakes is created only in Resize.
            if (w != oldw || h != oldh)
            {
                Resize(w, h);
            }
        }

        protected void Resize(int width, int height)
        {
            // One anti-aliased white fill paint is shared by all flakes; earlier flakes are
            // discarded and new ones are scattered over the new size.
            var paint = new Paint(PaintFlags.AntiAlias);
            paint.Color = Color.White;
            paint.SetStyle(Paint.Style.Fill);
            this._snowflakes = new SnowFlake[NumberOfSnowFlakes];
            for (var i = 0; i < NumberOfSnowFlakes; i++)
            {
                this._snowflakes[i] = SnowFlake.Create(width, height, paint);
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            foreach (var snowFlake in this._snowflakes) 
            {
                snowFlake.Draw(canvas);
            }
            var dispatcher = Mvx.Resolve<IMvxMainThreadDispatcher>();

            // The delayed Invalidate schedules the next OnDraw, which moves every flake and posts
            // this again, making a redraw loop for as long as the view keeps drawing.
            dispatcher.RequestMainThreadAction(async () => {
                await Task.Delay(SnowingDelay);
                this.Invalidate();
            });
        }
    }

    public class SnowFlake
    {
        #region Angle
        private static float AngleRange = 0.10F;
        private static float HalfAngleRange = AngleRange / 2;
        private static float HalfPi = (float)(Math.PI / 2);
        private static float AngleSeed = 25;
        private static float AngleDivisor = 10000;
        #endregion

        #region Increment
        private static float IncrementLower = 2;
        private static float IncrementUpper = 5;
        #endregion

        #region Flake size
        private static float FlakeSizeLower = 25;
        private static float FlakeSizeUpper = 50;

        #endregion

        private static System.Random _rnd = new System.Random();
       
        private NMRandom _random;
        private Point _position;
        private float _angle;
        private float _increment;
        private float _flakeSize;
        private Paint _paint;
        private Bitmap _bitmap;
        private Bitmap[] _bitmaps = new Bitmap[6];
        /// <summary>
        /// Source bitmaps shared by all flakes; each one must be set before a SnowFlake is
        /// constructed, because GetResizedBitmap reads its Width.
        /// </summary>
        private static Bitmap _bmp = null;
        private static Bitmap _bmp1 = null;
        private static Bitmap _bmp2 = null;
        private static Bitmap _bmp3 = null;
        private static Bitmap _bmp4 = null;
        private static Bitmap _bmp5 = null;
        /// <summary>
        /// Each flake resizes all six sources to a height from GetRandom(50, 120), with width equal
        /// to height / 1.5 (for example 90 gives 60 × 90), and then keeps only one of them.
        /// _flakeSize is used only for bounds checks, not for the bitmap size.
        /// </summary>
        public SnowFlake(NMRandom random, Point position, float angle, float increment, float flakeSize, Paint paint)
        {
            this._random = random;
            this._position = position;
            this._angle = angle;
            this._increment = increment;
            this._flakeSize = flakeSize;
            this._paint = paint;

            var rnd = new NMRandom();
            var rndHeight1 = rnd.GetRandom(50F, 120F);
            var rndHeight2 = rnd.GetRandom(50F, 120F);
            var rndHeight3 = rnd.GetRandom(50F, 120F);
            var rndHeight4 = rnd.GetRandom(50F, 120F);
            var rndHeight5 = rnd.GetRandom(50F, 120F);
            var rndHeight6 = rnd.GetRandom(50F, 120F);

            _bitmaps[0] = GetResizedBitmap(_bmp, rndHeight1 / 1.50F, rndHeight1);
            _bitmaps[1] = GetResizedBitmap(_bmp1, rndHeight2 / 1.50F, rndHeight2);
            _bitmaps[2] = GetResizedBitmap(_bmp2, rndHeight3 / 1.50F, rndHeight3);
            _bitmaps[3] = GetResizedBitmap(_bmp3, rndHeight4 / 1.50F, rndHeight4);
            _bitmaps[4] = GetResizedBitmap(_bmp4, rndHeight5 / 1.50F, rndHeight5);
            _bitmaps[5] = GetResizedBitmap(_bmp5, rndHeight6 / 1.50F, rndHeight6);
            _bitmap = _bitmaps[_rnd.Next(6)];

        }

        public static SnowFlake Create(int width, int height, Paint paint)
        {
            var rnd = new NMRandom();
            var x = rnd.GetRandom(width);
            var y = rnd.GetRandom(height);
            var position = new Point(x, y);
            // If GetRandom(25) returns 12.5, the angle is 12.5 / 25 × 0.10 + 1.5708 − 0.05 =
            // 1.5708 radians, which is straight down because y grows downwards. Returns of 0 and
            // 25 give the ends, 1.5208 and 1.6208.
            var angle = rnd.GetRandom(SnowFlake.AngleSeed) / SnowFlake.AngleSeed * SnowFlake.AngleRange + SnowFlake.HalfPi - SnowFlake.HalfAngleRange;
            var increment = rnd.GetRandom(SnowFlake.IncrementLower, SnowFlake.IncrementUpper);
            var flakeSize = rnd.GetRandom(SnowFlake.FlakeSizeLower, SnowFlake.FlakeSizeUpper);

            return new SnowFlake(rnd, position, angle, increment, flakeSize, paint);
        }

        private void Move(int width, int height)
        {
            // Moves one step of _increment along the heading. Because the position is cast to int,
            // sub-pixel sideways motion is lost: angle 1.55 and increment 3 give x + 0.062, which
            // truncates back to x.
            var dx = this._position.X + this._increment * Java.Lang.Math.Cos(this._angle);
            var dy = this._position.Y + this._increment * Java.Lang.Math.Sin(_angle);
            // The heading drifts by GetRandom(-25, 25) / 10000 per frame, at most 0.0025 radians
            // either way if the result stays in that range.
            this._angle += this._random.GetRandom(-AngleSeed, AngleSeed) / AngleDivisor;
            this._position.Set((int)dx, (int)dy);
            if (!IsInside(width, height))
            {
                this.Reset(width);
            }
        }

        private bool IsInside(int width, int height)
        {
            var x = this._position.X;
            var y = this._position.Y;
            // A flake counts as inside from y = -flakeSize - 1 until y - flakeSize reaches the
            // height; with height 1000 and flakeSize 30, it resets once y ≥ 1030.
            return x >= -this._flakeSize - 1 && x + this._flakeSize <= width && y >= -this._flakeSize - 1 && y - this._flakeSize < height;
        }

        private void Reset(int width)
        {
            this._position.X = _random.GetRandom(width);
            // This y is exactly the lower bound IsInside accepts, so a reset flake is inside at
            // once; its increment, size and bitmap stay unchanged.
            this._position.Y = (int)(-_flakeSize - 1);
            this._angle = _random.GetRandom(AngleSeed) / AngleSeed * AngleRange + HalfPi - HalfAngleRange;
        }

        public void Draw(Canvas canvas)
        {
            var width = canvas.Width;
            var height = canvas.Height;
            Move(width, height);
            canvas.DrawBitmap(_bitmap, this._position.X, this._position.Y, this._paint);
        }

        private Bitmap GetResizedBitmap(Bitmap bm, float newWidth, float newHeight)
        {

            int width = bm.Width;
            int height = bm.Height;
            // A 200 × 300 source scaled to 60 × 90 gives factors 0.3 and 0.3; CreateBitmap returns
            // a new, unfiltered bitmap.
            float scaleWidth = newWidth / width;
            float scaleHeight = newHeight / height;
            Matrix matrix = new Matrix();
            matrix.PostScale(scaleWidth, scaleHeight);
            Bitmap resizedBitmap = Bitmap.CreateBitmap(bm, 0, 0, width, height, matrix, false);

            return resizedBitmap;
        }
    }
}
