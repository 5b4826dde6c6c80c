/*
 * Base view model that tracks a bindable loading flag, offers a card command gated on login, and
 * sends presentation hints that ask the presenter to pop to the root or close back to a given view
 * model.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.MvvmCross.Core;

namespace ObriVex.Core
{
    public abstract class LUViewModel : NMViewModel
    {
        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        /// <summary>
        /// The property builds a new command on each read; it does nothing unless a session is
        /// logged in.
        /// </summary>
        public IMvxCommand CardCommand => new MvxCommand(()=>  {
				if(Mvx.Resolve<ISessionProcessService>().IsLoggedIn())
					ShowViewModel<CardViewModel>();
        });

        protected void PopToRoot(bool animated = true)
        {
            ChangePresentation(new PopToRootPresentationHint(animated));
        }

        protected void CloseToViewModel(Type viewModelType)
        {
            ChangePresentation(new CloseToViewModelPresentationHint(viewModelType));
        }
	}
}
