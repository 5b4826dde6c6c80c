/*
 * Full-screen, portrait "service not available" screens that show the customer's digital card as a
 * QR code. The concrete activity only supplies its layout id. The generic base class inflates that
 * layout and binds DigitalCardNumber so the QR image is redrawn when it changes. On resume it
 * forces full screen brightness, redraws the QR code on layout passes once the image view has a
 * measured size, and starts a card animation that alternates between scale up and scale down. On
 * pause it hands brightness back to the system. Back press sends the user to the home screen.
 */
using System;
using Android.App;
using ObriVex.Core;
using MvvmCross.Platform;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Views.Animations;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Graphics;
using Android.Content;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// SingleTop reuses an existing instance at the top of the stack instead of creating a second
    /// one.
    /// </summary>
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class BackendUnavailableView : ServiceNotAvailableView<BackendUnavailableViewModel>
    {
        /// <summary>
        /// The layout must contain the layout, image and card ids that the base class looks up.
        /// </summary>
        protected override int ContentViewResourceId => Resource.Layout.View_BackendUnavailable;
    }

    public abstract class ServiceNotAvailableView<TViewModel> : LUActivity<TViewModel> where TViewModel : AbstractCustomerInfoViewModel
    {
        RelativeLayout _card;
        View _layout;
        ImageView _imageView;

        /// <summary>
        /// Read once in OnCreate to choose the layout to inflate.
        /// </summary>
        protected abstract int ContentViewResourceId { get; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(ContentViewResourceId);
            _layout = FindViewById<RelativeLayout>(Resource.Id.ServiceNotAvailableView_Layout);
            _imageView = FindViewById<ImageView>(Resource.Id.QRCodeView_ImageView);
            _card = FindViewById<RelativeLayout>(Resource.Id.ServiceNotAvailableView_Card);

            var set = this.CreateBindingSet<ServiceNotAvailableView<TViewModel>, TViewModel>();
            // The bound value is ignored; the action only triggers a redraw, which reads
            // DigitalCardNumber from the ViewModel itself.
            set.Bind(new Action<object>(obj => {
                UpdateQRCodeImage();
            })).For("Object").To(vm => vm.DigitalCardNumber);
            set.Apply();
        }


        protected override void OnResume()
        {
            base.OnResume();

            // 1.0 is full brightness for this window, which makes the code easier to scan.
            SetBrightness(1.0f);

            if (_layout != null)
            {
                var observer = _layout.ViewTreeObserver;

                if (observer.IsAlive)
                {
                    // The handler runs after each layout pass, when MeasuredWidth is known and can
                    // size the bitmap.
                    observer.GlobalLayout += (sender, e) =>
                    {
                        UpdateQRCodeImage();
                    };
                }
            }

            Animation scaleUp = AnimationUtils.LoadAnimation(this, Resource.Animation.card_scale_up);
            Animation scaleDown = AnimationUtils.LoadAnimation(this, Resource.Animation.card_scale_down);

            if (_card != null)
            {
                _card.StartAnimation(scaleUp);
                // Each animation's end starts the other, so the card keeps pulsing for as long as
                // the activity runs.
                scaleUp.AnimationEnd += (sender, e) =>
                {
                    _card.StartAnimation(scaleDown);
                };
                scaleDown.AnimationEnd += (sender, e) =>
                {
                    _card.StartAnimation(scaleUp);
                };
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            // -1 is Android's "no override" value, so the window returns to the user's brightness
            // setting.
            SetBrightness(-1.0f);
        }

        public override void OnBackPressed()
        {
            // Opens the launcher in a new task instead of finishing, so the user cannot go back
            // from this screen into the app.
            Intent intent = new Intent(Intent.ActionMain);
            intent.AddCategory(Intent.CategoryHome);
            intent.SetFlags(ActivityFlags.NewTask);
            StartActivity(intent);
        }

        void UpdateQRCodeImage()
        {
            // During these periods no code is shown and the image is cleared.
            if (ViewModel.IsAppUnavailableTime || ViewModel.IsNewAppTime)
            {
                _imageView.SetImageBitmap(null);

            }
            else
            {
                try
                {
                    // The bitmap is square-sized to the view's measured width in pixels, for
                    // example 600 px for a 600 px wide view.
                    var qrCodeImage = Mvx.Resolve<IQRCodeGenerator>().EncodeAsBitmap(this.ViewModel.DigitalCardNumber, _imageView.MeasuredWidth);
                    _imageView.SetImageBitmap(qrCodeImage);
                }
                catch (Exception exception)
                {
                    // Failures are reported and swallowed, which leaves the previous image in
                    // place.
                    Mvx.Resolve<IExceptionReportingService>().ReportException(exception, false);
                }
            }
        }

        void SetBrightness(float value)
        {
            // The attributes are changed on a copy and assigned back, because the window only
            // applies them on assignment.
            var attributes = Window.Attributes;
            attributes.ScreenBrightness = value;
            Window.Attributes = attributes;
        }
    }
}
