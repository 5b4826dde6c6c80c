#pragma warning disable 1591

namespace QuasaDex.Notifications.Droid
{
	/// <summary>
	///  This class has been automatically generated from your Android application resources. It
	///  should not be modified by hand.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		public partial class Styleable
		{
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore
