// Stand-in for ZXing.Mobile.ZXingScannerFragment of ZXing.Net.Mobile: there is no camera; a host shows it a frame (a bitmap), which ZXing.Net decodes.
using System;
using System.Linq;
using Android.App;
using Android.Graphics;
using ZXing.Common;

namespace ZXing.Mobile
{
    public class ZXingScannerFragment : Android.Support.V4.App.Fragment
    {
        Action<Result> _scanResultHandler;
        MobileBarcodeScanningOptions _options;

        public bool IsScanning => _scanResultHandler != null;

        public void StartScanning(Action<Result> scanResultHandler, MobileBarcodeScanningOptions options = null)
        {
            _scanResultHandler = scanResultHandler;
            _options = options ?? MobileBarcodeScanningOptions.Default;
            // Unlike the ZXing.Net.Mobile fragment, this stub opens no camera; it only notes on
            // the device that scanning began, and frames arrive through ScanFrame.
            AndroidDevice.Show("camera", "scanning");
        }

        public void StopScanning()
        {
            if (_scanResultHandler == null) return;
            _scanResultHandler = null;
            AndroidDevice.Show("camera", "stopped");
        }

        // One camera frame; a decoded code goes to the scan handler. Returns whether a code was found.
        public bool ScanFrame(Bitmap frame)
        {
            if (_scanResultHandler == null) return false;
            var luminance = new byte[frame.Width * frame.Height];
            for (var y = 0; y < frame.Height; y++)
            {
                for (var x = 0; x < frame.Width; x++)
                {
                    var color = new Color(frame.GetPixel(x, y));
                    luminance[y * frame.Width + x] = (byte)((color.R * 299 + color.G * 587 + color.B * 114) / 1000);
                }
            }
            var reader = new BarcodeReaderGeneric();
            reader.Options.TryHarder = _options.TryHarder ?? false;
            if (_options.PossibleFormats.Any()) reader.Options.PossibleFormats = _options.PossibleFormats;
            var result = reader.Decode(new RGBLuminanceSource(luminance, frame.Width, frame.Height, RGBLuminanceSource.BitmapFormat.Gray8));
            if (result == null) return false;
            _scanResultHandler?.Invoke(result);
            return true;
        }

        public override void OnPause()
        {
            base.OnPause();
            StopScanning();
        }
    }
}
