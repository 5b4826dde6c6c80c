// Stand-in for MvvmCross.Binding.Bindings.Target (IMvxTargetBinding / MvxTargetBinding) and .Construction
// (IMvxTargetBindingFactoryRegistry): what a binding sets on its target, and the custom bindings a setup registers by name
using System;
using System.Collections.Generic;

namespace MvvmCross.Binding.Bindings.Target
{
    /// <summary>
    /// Unlike MvvmCross's interface, this one has no DefaultMode, SubscribeToEvents or ValueChanged
    /// event. A custom target binding can only receive values and never writes back to the source.
    /// </summary>
    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }
        void SetValue(object value);
    }

    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        protected MvxTargetBinding(object target)
        {
            Target = target;
        }

        protected object Target { get; private set; }

        public abstract Type TargetType { get; }

        public abstract void SetValue(object value);

        public void Dispose()
        {
            Dispose(true);
            Target = null;
        }

        protected virtual void Dispose(bool isDisposing)
        {
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterCustomBindingFactory<TTarget>(string targetName, Func<TTarget, IMvxTargetBinding> creator) where TTarget : class;
        bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding);
    }

    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        readonly List<(Type TargetType, string Name, Func<object, IMvxTargetBinding> Create)> _factories
            = new List<(Type, string, Func<object, IMvxTargetBinding>)>();

        public void RegisterCustomBindingFactory<TTarget>(string targetName, Func<TTarget, IMvxTargetBinding> creator) where TTarget : class
            => _factories.Add((typeof(TTarget), targetName, target => creator((TTarget)target)));

        // The latest registration for the name that fits the target wins.
        public bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding)
        {
            for (var i = _factories.Count - 1; i >= 0; i--)
            {
                var factory = _factories[i];
                if (factory.Name == targetName && factory.TargetType.IsInstanceOfType(target))
                {
                    binding = factory.Create(target);
                    return true;
                }
            }
            binding = null;
            return false;
        }
    }
}
