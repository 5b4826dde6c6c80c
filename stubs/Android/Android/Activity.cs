// Stand-in for Android.App.Activity of Mono.Android: the lifecycle runs in order when the device (or a host) calls the Perform* entry points.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    public class Activity : ContextThemeWrapper
    {
        // 0 new, 1 created, 2 started, 3 resumed, -1 destroyed
        int _state;
        bool _menuCreated;
        View _contentView;
        Window _window;
        FragmentManager _fragmentManager;
        Menu _optionsMenu;
        readonly List<(int RequestCode, Result ResultCode, Intent Data)> _pendingResults = new List<(int, Result, Intent)>();

        public Activity()
        {
        }

        /// <summary>
        /// Both arguments are ignored; in Mono.Android this constructor wraps an existing Java
        /// object, but this stub has no Java peer.
        /// </summary>
        public Activity(IntPtr handle, Runtime.JniHandleOwnership transfer)
        {
        }

        public virtual Intent Intent { get; set; }

        public Application Application => Application.Context as Application;

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed => _state < 0;

        public virtual Window Window => _window ??= new Window(() => ContentView);

        public virtual FragmentManager FragmentManager => _fragmentManager ??= new FragmentManager(this);

        public virtual MenuInflater MenuInflater => new MenuInflater(this);

        public virtual LayoutInflater LayoutInflater => (LayoutInflater)GetSystemService(LayoutInflaterService);

        /// <summary>
        /// Always null in this stub, unlike Android, which returns the view that has focus.
        /// </summary>
        public virtual View CurrentFocus => null;

        public IMenu OptionsMenu => _optionsMenu ??= new Menu();

        internal int RequestCodeFromCaller { get; set; } = -1;

        internal Activity Caller { get; set; }

        internal Result ResultCode { get; private set; } = Result.Canceled;

        internal Intent ResultData { get; private set; }

        #region Lifecycle

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
            MoveTo(1);
        }

        public void PerformStart()
        {
            if (_state == 2 || _state == 3) return;
            if (_state == 1 && _started)
            {
                OnRestart();
            }
            _started = true;
            OnStart();
            MoveTo(2);
        }

        bool _started;

        public void PerformResume()
        {
            if (_state == 3) return;
            foreach (var result in _pendingResults.ToArray())
            {
                _pendingResults.Remove(result);
                OnActivityResult(result.RequestCode, result.ResultCode, result.Data);
            }
            OnResume();
            MoveTo(3);
            if (!_menuCreated)
            {
                _menuCreated = true;
                OnCreateOptionsMenu(OptionsMenu);
                DispatchCreateOptionsMenu(OptionsMenu);
            }
        }

        public void PerformPause()
        {
            if (_state != 3) return;
            OnPause();
            MoveTo(2);
        }

        public void PerformStop()
        {
            PerformPause();
            if (_state != 2) return;
            OnStop();
            MoveTo(1);
        }

        public void PerformDestroy()
        {
            PerformStop();
            if (_state != 1) return;
            OnDestroy();
            MoveTo(-1);
        }

        public void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        public void PerformSaveInstanceState(Bundle outState) => OnSaveInstanceState(outState);

        public bool PerformOptionsItemSelected(int itemId)
        {
            // The up button (Home) is no item of the menu.
            var item = OptionsMenu.FindItem(itemId) ?? new OptionsMenuItem(itemId);
            return OnOptionsItemSelected(item) || DispatchOptionsItemSelected(item);
        }

        internal void PostActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (_state == 3)
            {
                OnActivityResult(requestCode, resultCode, data);
            }
            else
            {
                _pendingResults.Add((requestCode, resultCode, data));
            }
        }

        void MoveTo(int state)
        {
            _state = state;
            DispatchState(state);
        }

        // Lets fragment hosts move their fragments along with the activity.
        protected internal virtual void DispatchState(int state)
        {
        }

        protected internal virtual void DispatchCreateOptionsMenu(IMenu menu)
        {
        }

        protected internal virtual bool DispatchOptionsItemSelected(IMenuItem item) => false;

        #endregion

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void InvalidateOptionsMenu()
        {
            _menuCreated = false;
            _optionsMenu = null;
            if (_state == 3)
            {
                _menuCreated = true;
                OnCreateOptionsMenu(OptionsMenu);
                DispatchCreateOptionsMenu(OptionsMenu);
            }
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));

        public virtual void SetContentView(View view) => _contentView = view;

        public T FindViewById<T>(int id) where T : View => ContentView.FindViewById<T>(id);

        public View FindViewById(int id) => ContentView.FindViewById(id);

        View ContentView => _contentView ??= new Widget.FrameLayout(this);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            AndroidDevice.Finish(this);
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode) => AndroidDevice.StartActivity(this, intent, requestCode);

        /// <summary>
        /// Runs the action at once on the calling thread, unlike Android, which posts it to the UI
        /// thread when called from another thread.
        /// </summary>
        public void RunOnUiThread(Action action) => action();

        internal int State => _state;
    }
}
