using System;
using MvvmCross.Binding.Bindings.Target;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// The "Object" binding of an Action&lt;object&gt;: every new source value is passed to the action.
    /// </summary>
    public class ActionBinding : MvxTargetBinding
    {
        public ActionBinding(Action<object> action) : base(action)
        {
        }

        public override Type TargetType
        {
            get { return typeof(object); }
        }

        public override void SetValue(object value)
        {
            ((Action<object>)Target)?.Invoke(value);
        }
    }
}
