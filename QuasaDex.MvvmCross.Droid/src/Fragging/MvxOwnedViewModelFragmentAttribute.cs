using System;

namespace QuasaDex.MvvmCross.Droid.Fragging
{
    /// <summary>
    /// Marks a fragment that owns its view model: it builds the view model from its own arguments
    /// rather than receiving one from its host.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class MvxOwnedViewModelFragmentAttribute : Attribute
    {
    }
}
