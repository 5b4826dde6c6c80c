// Stand-in for the app's drawn activities and fragments: a text screen holding the view model it was started for and its
// pages (tabs, and fragments pushed above them), telling them when they appear and disappear as the app's views do.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using ObriVex.Core;
using ObriVex.UI.Droid;
using QuasaDex.MvvmCross.Core;

namespace AndroidHost
{
    public class Screen : Activity, IMvxView
    {
        bool _isCreated;
        bool _isStarted;

        public IMvxViewModel ViewModel { get; set; }

        public List<IMvxViewModel> Pages { get; } = new List<IMvxViewModel>();

        // Pages requested while the screen was created are its tabs; later ones are pushed above them.
        public int TabCount { get; private set; }

        public int Selected { get; private set; }

        public IMvxViewModel Page => Selected < Pages.Count ? Pages[Selected] : null;

        static IMvxAndroidActivityLifetimeListener Listener => Mvx.Resolve<IMvxAndroidActivityLifetimeListener>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Listener.OnCreate(this);
            base.OnCreate(savedInstanceState);
            try
            {
                ViewModel = Mvx.Resolve<IMvxAndroidViewModelLoader>().Load(Intent, null);
            }
            catch (Exception e)
            {
                Host.Print("[error] screen not loaded: " + e.GetBaseException().Message);
                Finish();
            }
            TabCount = Pages.Count;
            _isCreated = true;
        }

        protected override void OnStart()
        {
            base.OnStart();
            Listener.OnStart(this);
            _isStarted = true;
            Appear(ViewModel);
            Appear(Page);
        }

        protected override void OnResume()
        {
            base.OnResume();
            Listener.OnResume(this);
            // The app's ProfileView tells its view model on each resume.
            (ViewModel as ProfileViewModel)?.OnViewModelWillResume();
            Host.PrintTop();
        }

        protected override void OnPause()
        {
            Listener.OnPause(this);
            base.OnPause();
        }

        protected override void OnStop()
        {
            Listener.OnStop(this);
            base.OnStop();
            _isStarted = false;
            Disappear(Page);
            Disappear(ViewModel);
        }

        protected override void OnDestroy()
        {
            Listener.OnDestroy(this);
            base.OnDestroy();
        }

        // The app's activities hand each activity result on through the messenger (LUActivity, LUNavigatingActivity).
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            Mvx.Resolve<IMvxMessenger>().Publish(new NMActivityResultMessage(this, requestCode, resultCode, data));
        }

        // Back pops a pushed page first, as a navigating activity does.
        public override void OnBackPressed()
        {
            if (Pages.Count > TabCount) ClosePage(Pages[^1]);
            else base.OnBackPressed();
        }

        public void AddPage(IMvxViewModel page)
        {
            Pages.Add(page);
            if (_isCreated) Select(Pages.Count - 1);
        }

        public void Select(int index)
        {
            if (index < 0 || index >= Pages.Count) throw new ArgumentOutOfRangeException(nameof(index), "no page " + index);
            if (_isStarted) Disappear(Page);
            Selected = index;
            if (_isStarted) Appear(Page);
            if (Host.Top == this) Host.PrintTop();
        }

        public void ClosePage(IMvxViewModel page)
        {
            var wasShown = page == Page;
            if (_isStarted && wasShown) Disappear(page);
            var index = Pages.IndexOf(page);
            Pages.RemoveAt(index);
            if (index < TabCount) TabCount--;
            if (index < Selected || Selected >= Pages.Count) Selected = Math.Max(0, Selected - 1);
            if (_isStarted && wasShown) Appear(Page);
            if (Host.Top == this) Host.PrintTop();
        }

        // What the app's activity does with a hint: a stack of pages pops to the page closed to, tabs go back to the first,
        // anything else is the app's handler's.
        public bool ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is NavigateToInitialTabBarItemHint && TabCount > 0)
            {
                Select(0);
                return true;
            }
            if (hint is CloseToViewModelPresentationHint closeTo && Pages.Any(p => p.GetType() == closeTo.ViewModelType))
            {
                while (Pages[^1].GetType() != closeTo.ViewModelType) ClosePage(Pages[^1]);
                Select(Pages.Count - 1);
                return true;
            }
            return LUPresentationHintHandler.ChangePresentation(this, ViewModel, hint);
        }

        static void Appear(IMvxViewModel viewModel) => (viewModel as NMViewModel)?.OnViewModelWillAppear();

        static void Disappear(IMvxViewModel viewModel) => (viewModel as NMViewModel)?.OnViewModelWillDisappear();
    }
}
