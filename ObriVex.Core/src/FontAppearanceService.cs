/*
 * Hands out font descriptors by name. Font wraps a family name that cannot change after
 * construction. Each FontAppearanceService property builds a new Font from one of the fixed names
 * below on every read, so two reads of the same property give equal names but different objects.
 */
namespace ObriVex.Core
{
	public class Font
	{
		public Font(string fontFamily)
		{
			FontFamily = fontFamily;
		}

		/// <summary>
		/// The private setter leaves the name fixed by the constructor.
		/// </summary>
		public string FontFamily { get; private set; }
	}

	public class FontAppearanceService : IFontAppearanceService
	{
		/// <summary>
		/// These strings are the only data a Font carries, so editing one changes the family that
		/// every caller of the matching property receives.
		/// </summary>
		private const string CircularStdBlackName = "CircularStd-Black";
		private const string CircularStdBlackItalicName = "CircularStd-BlackItalic";
		private const string CircularStdBoldName = "CircularStd-Bold";
		private const string CircularStdBoldItalicName = "CircularStd-BoldItalic";
		private const string CircularStdBookName = "CircularStd-Book";
		private const string CircularStdBookItalicName = "CircularStd-BookItalic";
		private const string CircularStdMediumName = "CircularStd-Medium";
		private const string CircularStdMediumItalicName = "CircularStd-MediumItalic";
		private const string ItaloMediummodName = "ItaloMediummod";

		public FontAppearanceService()
		{
		}

		public Font CircularStdBlack
		{
			get { return new Font(CircularStdBlackName); }
		}

		public Font CircularStdBlackItalic
		{
			get { return new Font(CircularStdBlackItalicName); }
		}

		public Font CircularStdBold
		{
			get { return new Font(CircularStdBoldName); }
		}

		public Font CircularStdBoldItalic
		{
			get { return new Font(CircularStdBoldItalicName); }
		}

		public Font CircularStdBook
		{
			get { return new Font(CircularStdBookName); }
		}

		public Font CircularStdBookItalic
		{
			get { return new Font(CircularStdBookItalicName); }
		}

		public Font CircularStdMedium
		{
			get { return new Font(CircularStdMediumName); }
		}

		public Font CircularStdMediumItalic
		{
			get { return new Font(CircularStdMediumItalicName); }
		}

		public Font ItaloMediummod
		{
			get { return new Font(ItaloMediummodName); }
		}
	}
}
