// Stand-in for MvvmCross.Binding.BindingContext fluent bindings (CreateBindingSet/Bind/For/To/Apply): each binding sets the
// target from its source expression when applied and again whenever the source property changes
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget target)
            where TTarget : class, IMvxBindingContextOwner
            => new MvxFluentBindingDescriptionSet<TTarget, TSource>(target);
    }

    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> where TOwningTarget : class, IMvxBindingContextOwner
    {
        readonly TOwningTarget _owner;
        readonly List<IMvxApplicableBinding> _descriptions = new List<IMvxApplicableBinding>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(_owner, childTarget);
            _descriptions.Add(description);
            return description;
        }

        public void Apply()
        {
            foreach (var description in _descriptions)
                description.Apply();
        }
    }

    public interface IMvxApplicableBinding
    {
        void Apply();
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : IMvxApplicableBinding where TTarget : class
    {
        readonly IMvxBindingContextOwner _owner;
        readonly TTarget _target;
        string _targetName;
        Func<TSource, object> _sourceGetter;
        string _sourceProperty;
        bool _applied;

        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            _owner = owner;
            _target = target;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            _targetName = targetPropertyName;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourcePropertyPath)
        {
            _sourceGetter = sourcePropertyPath.Compile();
            _sourceProperty = FirstMemberName(sourcePropertyPath.Body);
            return this;
        }

        // A description is applied once, whether through its set or on its own.
        public void Apply()
        {
            if (_applied)
                return;
            _applied = true;
            var targetBinding = CreateTargetBinding();
            if (targetBinding == null)
            {
                MvxTrace.Warning("No binding for {0} on {1}", _targetName, _target.GetType().Name);
                return;
            }
            _owner.BindingContext.RegisterBinding(_target, new MvxFluentBinding(targetBinding, s => _sourceGetter((TSource)s), _sourceProperty));
        }

        IMvxTargetBinding CreateTargetBinding()
        {
            if (Mvx.TryResolve<IMvxTargetBindingFactoryRegistry>(out var registry) && registry.TryCreateBinding(_target, _targetName, out var binding))
                return binding;
            // Without For the target name is null and this reflection fallback finds no property;
            // MvvmCross would use the default binding property registered for the target's type.
            var property = _target.GetType().GetProperty(_targetName ?? "", BindingFlags.Public | BindingFlags.Instance);
            return property != null && property.CanWrite ? new MvxPropertyTargetBinding(_target, property) : null;
        }

        // The member of the source itself that the path starts with (vm => vm.A.B gives A).
        static string FirstMemberName(Expression body)
        {
            while (body is UnaryExpression unary)
                body = unary.Operand;
            string name = null;
            while (body is MemberExpression member)
            {
                name = member.Member.Name;
                body = member.Expression;
            }
            return name;
        }
    }

    sealed class MvxPropertyTargetBinding : MvxTargetBinding
    {
        readonly PropertyInfo _property;

        public MvxPropertyTargetBinding(object target, PropertyInfo property) : base(target)
        {
            _property = property;
        }

        public override Type TargetType => _property.PropertyType;

        /// <summary>
        /// The value is set as it is; the MvvmCross property binding first converts it to the
        /// property type, so a value of another type throws here instead.
        /// </summary>
        public override void SetValue(object value) => _property.SetValue(Target, value);
    }

    /// <summary>
    /// Values only flow from source to target; MvvmCross bindings take the target's default mode,
    /// which is two-way for editable targets such as the Text of an EditText.
    /// </summary>
    sealed class MvxFluentBinding : IMvxUpdateableBinding
    {
        readonly IMvxTargetBinding _targetBinding;
        readonly Func<object, object> _getter;
        readonly string _sourceProperty;
        INotifyPropertyChanged _source;
        object _dataContext;

        public MvxFluentBinding(IMvxTargetBinding targetBinding, Func<object, object> getter, string sourceProperty)
        {
            _targetBinding = targetBinding;
            _getter = getter;
            _sourceProperty = sourceProperty;
        }

        public object DataContext
        {
            set
            {
                if (_source != null)
                    _source.PropertyChanged -= OnSourcePropertyChanged;
                _dataContext = value;
                _source = value as INotifyPropertyChanged;
                if (_source != null)
                    _source.PropertyChanged += OnSourcePropertyChanged;
                Update();
            }
        }

        void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes of the first member of the path reach the target; MvvmCross also
            // follows the deeper members, such as B in vm.A.B.
            if (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != _sourceProperty)
                return;
            if (Mvx.TryResolve<IMvxMainThreadDispatcher>(out var dispatcher))
                dispatcher.RequestMainThreadAction(Update);
            else
                Update();
        }

        void Update()
        {
            if (_dataContext == null)
                return;
            object value;
            try
            {
                value = _getter(_dataContext);
            }
            catch (NullReferenceException)
            {
                // A null part of the path gives null, as the bound value of a missing source.
                value = null;
            }
            _targetBinding.SetValue(value);
        }

        public void Dispose()
        {
            if (_source != null)
                _source.PropertyChanged -= OnSourcePropertyChanged;
            _source = null;
            _targetBinding.Dispose();
        }
    }
}
