// Stand-in for MvvmCross.Platform.Core.IMvxMainThreadDispatcher: runs an action on the UI thread
using System;

namespace MvvmCross.Platform.Core
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }
}
