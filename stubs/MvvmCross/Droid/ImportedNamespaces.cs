// Stand-in for the MvvmCross namespaces the code imports but takes no type from: a `using` needs the namespace to exist
namespace MvvmCross.Binding.Attributes
{
    internal static class NamespaceHolder
    {
    }
}

namespace MvvmCross.Binding.Droid.Widgets
{
    internal static class NamespaceHolder
    {
    }
}

namespace MvvmCross.Droid.Support.V4
{
    internal static class NamespaceHolder
    {
    }
}
