// Stand-in for MvvmCross.Core.ViewModels.IMvxApplication / MvxApplication / IMvxAppStart / MvxAppStart<T>: the app object the
// setup initialises and the first navigation it starts
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();
    }

    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected void RegisterAppStart(IMvxAppStart appStart) => Mvx.RegisterSingleton(appStart);

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel => RegisterAppStart(new MvxAppStart<TViewModel>());
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    public class MvxAppStart<TViewModel> : MvxNavigatingObject, IMvxAppStart where TViewModel : IMvxViewModel
    {
        public virtual void Start(object hint = null) => ShowViewModel<TViewModel>();
    }
}
