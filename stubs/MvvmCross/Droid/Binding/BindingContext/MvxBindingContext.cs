// Stand-in for MvvmCross.Binding.BindingContext.IMvxBindingContext / IMvxBindingContextOwner / MvxBindingContext: the data
// context of a view and the bindings that read from it
using System;
using System.Collections.Generic;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxUpdateableBinding : IDisposable
    {
        object DataContext { set; }
    }

    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
        void RegisterBinding(object target, IMvxUpdateableBinding binding);
        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        readonly List<IMvxUpdateableBinding> _bindings = new List<IMvxUpdateableBinding>();
        object _dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            _dataContext = dataContext;
        }

        // A new data context is handed to every binding, which then reads its value again.
        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                foreach (var binding in _bindings.ToArray())
                    binding.DataContext = value;
            }
        }

        public void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            _bindings.Add(binding);
            binding.DataContext = _dataContext;
        }

        public void ClearAllBindings()
        {
            foreach (var binding in _bindings)
                binding.Dispose();
            _bindings.Clear();
        }
    }

    // Makes a binding context the current one while an adapter or view is built inside the using block.
    public class MvxBindingContextStackRegistration<TBindingContext> : IDisposable
    {
        static readonly Stack<TBindingContext> Stack = new Stack<TBindingContext>();

        public MvxBindingContextStackRegistration(TBindingContext toRegister)
        {
            lock (Stack)
                Stack.Push(toRegister);
        }

        public static TBindingContext Current
        {
            get
            {
                lock (Stack)
                    return Stack.Count > 0 ? Stack.Peek() : default(TBindingContext);
            }
        }

        public void Dispose()
        {
            lock (Stack)
                Stack.Pop();
        }
    }
}
