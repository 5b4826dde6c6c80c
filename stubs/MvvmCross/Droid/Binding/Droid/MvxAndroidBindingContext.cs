// Stand-in for MvvmCross.Binding.Droid.BindingContext.IMvxAndroidBindingContext / MvxAndroidBindingContext: a binding context
// that inflates layouts and binds each element's MvxBind against its data context
using Android.Content;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Droid.ResourceHelpers;

namespace MvvmCross.Binding.Droid.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        readonly Context _context;

        public MvxAndroidBindingContext(Context context, object dataContext = null) : base(dataContext)
        {
            _context = context;
        }

        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            // Unlike MvvmCross, this context is not made MvxBindingContextStackRegistration's
            // current one during inflation. Views built here that take Current do not get this
            // context.
            var inflater = LayoutInflater.From(_context);
            inflater.ViewCreated = (view, attrs) =>
            {
                if (MvxAttributeHelpers.ReadBindingText(attrs) is string text)
                    MvxFullBinding.Bind(this, view, text);
            };
            return inflater.Inflate(resourceId, viewGroup, attachToRoot);
        }
    }
}

namespace MvvmCross.Binding.Droid.Target
{
    using MvvmCross.Binding.Bindings.Target;

    public abstract class MvxAndroidTargetBinding : MvxTargetBinding
    {
        protected MvxAndroidTargetBinding(object target) : base(target)
        {
        }

        public sealed override void SetValue(object value)
        {
            var target = Target;
            if (target != null)
                SetValueImpl(target, value);
        }

        protected abstract void SetValueImpl(object target, object value);
    }
}
