/*
 * Hosts fragment navigation for an activity and accepts only view model requests whose type a
 * subclass has registered in one shared set. Subclasses fill that set through the add, set and
 * remove helpers, and CanShowRequest checks each request against it. Activity results are
 * republished through the messenger for subscribers. Presentation hints not handled here go to
 * LUPresentationHintHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using ObriVex.Core;
using QuasaDex.MvvmCross.Core;
using QuasaDex.MvvmCross.Droid;

namespace ObriVex.UI.Droid
{
    public abstract class LUNavigatingActivity<TViewModel> : NMNavigationActivity<TViewModel>
        where TViewModel : NMViewModel
    {
        /// <summary>
        /// Holds exact types: Contains compares Type equality, so a subclass of a listed view model
        /// is not accepted, and adding a type twice has no effect.
        /// </summary>
        private HashSet<Type> _supportedTypes = new HashSet<Type>();

        protected override int ToolbarResourceId => Resource.Id.toolbar;

        protected override int ContentContainerResourceId => Resource.Id.fragmentContainer;

        protected void AddSupportedViewModel(Type viewModel)
        {
            _supportedTypes.Add(viewModel);
        }

        protected void SetSupportedViewModels(IEnumerable<Type> types)
        {
            // Cleared first so the new list replaces earlier registrations instead of extending
            // them.
            _supportedTypes.Clear();
            _supportedTypes.UnionWith(types);
        }

        protected void RemoveSupportedViewModel(Type type)
        {
            _supportedTypes.Remove(type);
        }

        public override bool CanShowRequest(MvxViewModelRequest request)
        {
            return _supportedTypes.Contains(request.ViewModelType);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Published after base handling and carries this activity with the raw request code,
            // result and intent, so subscribers can match on requestCode.
            Mvx.Resolve<IMvxMessenger>().Publish(new NMActivityResultMessage(this, requestCode, resultCode, data));
        }

        // A view model shown in this activity's stack is closed to by popping the fragments above it.
        public override bool ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is CloseToViewModelPresentationHint closeTo
                && NavigationStack.Fragments.Any(f => (f as IMvxView)?.ViewModel?.GetType() == closeTo.ViewModelType))
            {
                // Pops until the top fragment's view model has exactly the target type, which
                // leaves the target shown; this relies on the Any check having found it in the
                // stack.
                while ((NavigationStack.CurrentFragment as IMvxView)?.ViewModel?.GetType() != closeTo.ViewModelType)
                    NavigationStack.PopFragment();
                return true;
            }

            // Any other hint, or a close-to target that is not in this stack, is passed on
            // together with this activity's own view model.
            return LUPresentationHintHandler.ChangePresentation(this, ViewModel, hint);
        }
    }
}
