using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace QuasaDex.MvvmCross.Core
{
    /// <summary>
    /// Base of every view model; the platform views call the appear and disappear hooks.
    /// </summary>
    public abstract class NMViewModel : MvxViewModel
    {
        public virtual void OnViewModelWillAppear()
        {
        }

        public virtual void OnViewModelWillDisappear()
        {
        }

        protected void SendBarActionButtonUpdateMessage()
        {
            Mvx.Resolve<IMvxMessenger>().Publish(new NMBarActionButtonUpdateMessage(this));
        }
    }
}
