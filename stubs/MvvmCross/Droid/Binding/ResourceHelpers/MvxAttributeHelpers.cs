// Stand-in for MvvmCross.Binding.Droid.ResourceHelpers.MvxAttributeHelpers: reads MvvmCross's own attributes of a layout element
using Android.Content;
using Android.Util;

namespace MvvmCross.Binding.Droid.ResourceHelpers
{
    public static class MvxAttributeHelpers
    {
        public const string ResAutoNamespace = "http://schemas.android.com/apk/res-auto";

        // local:MvxItemTemplate="@layout/Name" as a layout id; 0 where the element has none
        public static int ReadListItemTemplateId(Context context, IAttributeSet attrs) => ReadResourceId(context, attrs, "MvxItemTemplate");

        public static int ReadDropDownListItemTemplateId(Context context, IAttributeSet attrs) => ReadResourceId(context, attrs, "MvxDropDownItemTemplate");

        public static string ReadBindingText(IAttributeSet attrs) => attrs?.GetAttributeValue(ResAutoNamespace, "MvxBind");

        static int ReadResourceId(Context context, IAttributeSet attrs, string name)
        {
            // Reads the raw res-auto text rather than MvvmCross's styleable attributes.
            // "@layout/Name" is looked up by GetIdentifier, and text without '@' gives 0.
            var value = attrs?.GetAttributeValue(ResAutoNamespace, name);
            if (string.IsNullOrEmpty(value) || !value.StartsWith("@")) return 0;
            var parts = value.Substring(1).Split('/');
            return context.Resources.GetIdentifier(parts[1], parts[0], context.PackageName);
        }
    }
}
