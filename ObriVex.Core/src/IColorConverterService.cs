using MvvmCross.Platform.UI;

namespace ObriVex.Core
{
	public interface IColorConverterService
	{
		/// <summary>
		/// Parses a hex colour string into a platform-neutral colour.
		/// </summary>
		MvxColor ConvertFromHex(string value);
	}
}
