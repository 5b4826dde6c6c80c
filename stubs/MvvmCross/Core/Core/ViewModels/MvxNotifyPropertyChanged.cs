// Stand-in for MvvmCross.Core.ViewModels.MvxNotifyPropertyChanged: INotifyPropertyChanged raised on the main thread when a dispatcher is registered
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            RaisePropertyChanged(((MemberExpression)body).Member.Name);
        }

        public void RaisePropertyChanged(string whichProperty) => RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));

        // An empty name tells listeners that every property changed.
        public void RaiseAllPropertiesChanged() => RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));

        public virtual void RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            // The main-thread hop cannot be switched off here; MvvmCross offers
            // ShouldAlwaysRaiseInpcOnUserInterfaceThread to raise on the calling thread instead.
            if (Mvx.TryResolve<IMvxMainThreadDispatcher>(out var dispatcher))
                dispatcher.RequestMainThreadAction(() => PropertyChanged?.Invoke(this, changedArgs));
            else
                PropertyChanged?.Invoke(this, changedArgs);
        }
    }
}
