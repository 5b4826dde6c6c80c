/*
 * Font faces the UI draws from: eight weight and italic variants of one family, and one further
 * face.
 */
using MvvmCross.Platform.UI;

namespace ObriVex.Core
{
	public interface IFontAppearanceService
	{
		Font CircularStdBlack { get; }

		Font CircularStdBlackItalic { get; }

		Font CircularStdBold { get; }

		Font CircularStdBoldItalic { get; }

		Font CircularStdBook { get; }

		Font CircularStdBookItalic { get; }

		Font CircularStdMedium { get; }

		Font CircularStdMediumItalic { get; }

		Font ItaloMediummod { get; }
	}
}
