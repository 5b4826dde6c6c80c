// Stand-in for MvvmCross.Core.Views.IMvxViewDispatcher / MvxViewDispatcher: hands navigation to the presenter on the main
// thread (the SynchronizationContext current at construction, if any; inline otherwise)
using System;
using System.Threading;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Core.Views
{
    public interface IMvxViewDispatcher : IMvxMainThreadDispatcher
    {
        bool ShowViewModel(MvxViewModelRequest request);
        bool ChangePresentation(MvxPresentationHint hint);
    }

    public class MvxViewDispatcher : IMvxViewDispatcher
    {
        readonly IMvxViewPresenter _presenter;
        readonly SynchronizationContext _mainContext;

        public MvxViewDispatcher(IMvxViewPresenter presenter)
        {
            _presenter = presenter;
            _mainContext = SynchronizationContext.Current;
        }

        public virtual bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            // Without a SynchronizationContext at construction, actions run inline on the calling
            // thread; MvvmCross's Android dispatcher always runs them on the UI thread.
            if (_mainContext == null || SynchronizationContext.Current == _mainContext)
                Run(action, maskExceptions);
            else
                _mainContext.Post(_ => Run(action, maskExceptions), null);
            return true;
        }

        static void Run(Action action, bool maskExceptions)
        {
            if (!maskExceptions)
            {
                action();
                return;
            }
            try
            {
                action();
            }
            catch (Exception e)
            {
                MvxTrace.Error("Exception masked on the main thread: {0}", e);
            }
        }

        public virtual bool ShowViewModel(MvxViewModelRequest request) => RequestMainThreadAction(() => _presenter.Show(request));

        public virtual bool ChangePresentation(MvxPresentationHint hint) => RequestMainThreadAction(() => _presenter.ChangePresentation(hint));
    }
}
