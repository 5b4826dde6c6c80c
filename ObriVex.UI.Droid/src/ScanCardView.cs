/*
 * Portrait activity that scans a card barcode with a ZXing scanner fragment and passes the decoded
 * text to the view model as the card number. OnCreate hosts the fragment, requests the camera
 * permission when the manifest declares it but it is not granted, sets up the toolbar and binds
 * HasError to the frame drawable. OnResume starts scanning only when no permission request is
 * pending and scanning is still allowed. OnRequestPermissionsResult settles those two flags, and
 * OnStop stops the fragment.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using ObriVex.Core;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using QuasaDex.Resources.Core;
using ZXing;
using ZXing.Mobile;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace ObriVex.UI.Droid
{
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ScanCardView : LUActivity<ScanCardViewModel>
    {
        public static readonly string[] RequiredPermissions = { Android.Manifest.Permission.Camera };

        /// <summary>
        /// True while the permission request made in OnCreate is waiting for an answer; OnResume
        /// does not start the camera during that time.
        /// </summary>
        bool _waitingForPermission = false;
        /// <summary>
        /// Cleared when the permission answer lacks a granted camera, which stops OnResume from
        /// scanning afterwards.
        /// </summary>
        bool _canScan = true;

        private Toolbar _toolbar;
        private ZXingScannerFragment _scannerFragment;

        public bool ContainsSensitiveContent => true;

        void SetSupportActionbar()
        {
            this._toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            this.SetSupportActionBar(this._toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.N_icon_close_white);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Keeps the screen awake while the scanner is showing.
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            SetContentView(Resource.Layout.ScanCardView);

            _scannerFragment = new ZXingScannerFragment();
            SupportFragmentManager.BeginTransaction()
                                .Replace(Resource.Id.scanner_view, _scannerFragment, "Scannerfragment")
                .Commit();
            // Request permissions
            var permissionsNeeded = new List<string>();
            foreach (var rp in RequiredPermissions)
            {
                // A permission is requested only if the manifest declares it and it is not yet
                // granted, so an already granted camera leaves the list empty and no request is
                // made.
                if (PlatformChecks.IsPermissionInManifest(this, rp) && !PlatformChecks.IsPermissionGranted(this, rp))
                    permissionsNeeded.Add(rp);
            }
            if (permissionsNeeded.Any())
            {
                // Request code 101. The flag takes whatever RequestPermissions returns; when that
                // is false, OnResume does not wait.
                _waitingForPermission = PlatformChecks.RequestPermissions(this, permissionsNeeded.ToArray(), 101);
            }

            SetSupportActionbar();

            var set = this.CreateBindingSet<ScanCardView, ScanCardViewModel>();
            set.Bind(new System.Action<object>(obj => {
                var view = FindViewById<Android.Views.View>(Resource.Id.card_frame);
                // A true HasError shows the red frame; false or null restores the normal frame.
                if (obj != null && (bool)obj)
                {
                    view.SetBackgroundDrawable(ContextCompat.GetDrawable(this, Resource.Drawable.card_frame_red));
                }
                else
                {
                    view.SetBackgroundDrawable(ContextCompat.GetDrawable(this, Resource.Drawable.card_frame));
                }
            })).For("Object").To(vm => vm.HasError);
            set.Apply();
        }

        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                // Runs on every resume while scanning is allowed, because OnStop stops the scanner
                // each time.
                if (_waitingForPermission == false && _canScan)
                    StartScanning();
            }
            catch (System.Exception ex)
            {
                // Any failure while starting the scanner is logged, and the activity closes
                // instead of staying open without a camera.
                Log.Error("ZXing.Net.Mobile", ex.ToString());
                Finish();
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            _scannerFragment.StopScanning();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            if (_waitingForPermission)
            {
                // Scanning is denied by default and re-enabled only if Camera comes back Granted.
                // For example, permissions [Camera] with results [Denied] leaves _canScan false.
                _canScan = false;
                for (var i = 0; i < permissions.Length; i++)
                {
                    if (permissions[i] == Android.Manifest.Permission.Camera && grantResults[i] == Permission.Granted)
                        _canScan = true;
                }
                _waitingForPermission = false;
            }
        }

        void StartScanning()
        {
            var options = MobileBarcodeScanningOptions.Default;
            // Null results are ignored. A decoded value is stored and submitted only when
            // SubmitCardNumberCommand can execute, so reads that arrive while the command is
            // blocked are dropped.
            _scannerFragment.StartScanning(result => {
                if (result != null)
                {
                    if (ViewModel.SubmitCardNumberCommand.CanExecute())
                    {
                        ViewModel.CardNumber = result.Text;
                        ViewModel.SubmitCardNumberCommand.Execute();
                    }
                }
            }, options);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    {
                        ViewModel.CloseCommand.Execute();
                        return true;
                    }
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
