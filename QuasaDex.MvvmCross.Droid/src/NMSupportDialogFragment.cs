/*
 * Dialog fragment base that logs its lifecycle with the fragment and its view model's hash code,
 * and forwards start and stop to the view model. On start it clears the view model type's entry
 * from the multiple view model cache under "singleInstanceCache", the key that
 * HandleSaveInstanceStateCalled caches under. The generic subclass only retypes ViewModel.
 */
using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using QuasaDex.Misc.Core.Logging;
using QuasaDex.MvvmCross.Core;
using QuasaDex.MvvmCross.Droid.Fragging;
using QuasaDex.MvvmCross.Droid.Fragging.Fragments;
using MvvmCross.Platform;

namespace QuasaDex.MvvmCross.Droid
{
    [MvxOwnedViewModelFragment]
    public class NMSupportDialogFragment
        : MvxDialogFragment
    {
        private const string LogTag = "NMSupportDialogFragment";
        /// <summary>
        /// Casts the base view model, so one not derived from NMViewModel throws here. The
        /// lifecycle logs read its hash code, so it must be set by OnCreate.
        /// </summary>
        public new NMViewModel ViewModel
        {
            get => (NMViewModel) base.ViewModel;
            set => base.ViewModel = value;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            NMLog.Log(LogTag, "({0}/{1}).OnCreate (savedInstanceState: {2})", this, ViewModel.GetHashCode(), savedInstanceState);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            NMLog.Log(LogTag, "({0}/{1}).OnSaveInstanceState (outState: {2})", this, ViewModel.GetHashCode(), outState);
        }

        public override void OnStart()
        {
            base.OnStart();
            NMLog.Log(LogTag, "({0}/{1}).OnStart ()", this, ViewModel.GetHashCode());
            // The cache entry is cleared before the view model is told it will appear.
            RemoveViewModelFromCacheIfNecessary();
            ViewModel.OnViewModelWillAppear();
        }

        private void RemoveViewModelFromCacheIfNecessary()
        {
            var multipleViewModels = Mvx.Resolve<IMvxMultipleViewModelCache>();
            multipleViewModels.GetAndClear(ViewModel.GetType(), "singleInstanceCache");
        }

        public override void OnStop()
        {
            base.OnStop();
            ViewModel.OnViewModelWillDisappear();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            NMLog.Log(LogTag, "({0}/{1}).OnDestroy ()", this, ViewModel.GetHashCode());
        }
    }

    public abstract class NMSupportDialogFragment<TViewModel>
        : NMSupportDialogFragment
        where TViewModel : NMViewModel
    {
        /// <summary>
        /// Casts to TViewModel, which throws if the base view model has another type.
        /// </summary>
        public new TViewModel ViewModel
        {
            get => (TViewModel) base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}
