/*
 * Builds a fragment for a view model request. It looks up the view type registered for the view
 * model, creates it through its parameterless constructor, and stores the serialized request in
 * the fragment's arguments bundle. Each failing step throws an MvxException.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Exceptions;

namespace QuasaDex.MvvmCross.Droid
{
    public interface INMSupportFragmentViewLoader
    {
        Fragment LoadFragment(MvxViewModelRequest request);
        Fragment LoadFragment(MvxViewModelRequest request, Bundle argumentsBundle);
    }

    public class NMSupportFragmentViewLoader : INMSupportFragmentViewLoader
    {
        public NMSupportFragmentViewLoader()
        {
        }

        public Fragment LoadFragment(MvxViewModelRequest request)
        {
            // Starts from an empty bundle; the two-argument overload lets callers pre-fill
            // arguments, which are kept next to the request.
            return LoadFragment(request, new Bundle());
        }

        public Fragment LoadFragment(MvxViewModelRequest request, Bundle argumentsBundle)
        {
            var viewsContainer = Mvx.Resolve<IMvxViewsContainer>();

            var viewType = viewsContainer.GetViewType(request.ViewModelType);
            if (viewType == null)
                throw new MvxException("View Type not found for " + request.ViewModelType);

            // Needs a public parameterless constructor on the view type, or Activator throws.
            var view = Activator.CreateInstance(viewType);
            if (view == null)
                throw new MvxException("View not loaded for " + viewType);

            if (!(view is Fragment fragment))
                throw new MvxException("Loaded View is not a MvxFragment" + viewType);

            PutSerializedRequestIntoBundle(request, argumentsBundle);
            fragment.Arguments = argumentsBundle;

            return fragment;
        }

        private void PutSerializedRequestIntoBundle(MvxViewModelRequest request, Bundle bundle)
        {
            var navigationSerializer = Mvx.Resolve<IMvxNavigationSerializer>();

            // The request is stored as JSON under a fixed key, replacing any value a caller put
            // under that key.
            var jsonRequest = navigationSerializer.Serializer.SerializeObject(request);
            bundle.PutString("__mvxViewModelRequest", jsonRequest);
        }
    }
}
