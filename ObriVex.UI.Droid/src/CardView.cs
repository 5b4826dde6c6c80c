using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Shows the digital card number as a QR code; the close button is bound in the layout.
    /// </summary>
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CardView : LUActivity<CardViewModel>
    {
        ImageView _imageView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.CardView);
            _imageView = FindViewById<ImageView>(Resource.Id.QRCodeView_ImageView);

            // The number arrives when the view model appears, so the code is drawn on each change.
            var set = this.CreateBindingSet<CardView, CardViewModel>();
            set.Bind(new Action<object>(obj => UpdateQRCodeImage())).For("Object").To(vm => vm.DigitalCardNumber);
            set.Apply();
        }

        void UpdateQRCodeImage()
        {
            if (ViewModel.DigitalCardNumber == null)
                return;
            try
            {
                _imageView.SetImageBitmap(Mvx.Resolve<IQRCodeGenerator>().EncodeAsBitmap(ViewModel.DigitalCardNumber, _imageView.MeasuredWidth));
            }
            catch (Exception exception)
            {
                Mvx.Resolve<IExceptionReportingService>().ReportException(exception, false);
            }
        }
    }
}
