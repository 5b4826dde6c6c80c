/*
 * Item types for the summer detail list: an empty notifying base type and two subclasses, one
 * carrying a title, image and detail type, the other a footer text.
 */
namespace ObriVex.Core
{
	using MvvmCross.Core.ViewModels;
	using QuasaDex.Resources.Core;

	public class SuperSummerViewItem : MvxNotifyPropertyChanged
	{
		#region Constructor
		public SuperSummerViewItem()
		{
		}
		#endregion
	}

	public class SuperSummerDetailViewItem : SuperSummerViewItem
	{
		#region Properties
		/// <summary>
		/// These are plain auto-properties, so changes made after binding raise no notification.
		/// </summary>
		public string Title { get; set; }
		public ImageResource Image { get; set; }
		public SuperSummerDetailType Type { get; set; }
		#endregion

		#region Constructor
		public SuperSummerDetailViewItem()
		{
		}
		#endregion
	}

	public class SuperSummerFooterViewItem : SuperSummerViewItem
	{
		#region Properties
		public string Text { get; set; }
		#endregion

		#region Constructor
		public SuperSummerFooterViewItem()
		{
		}
		#endregion
	}
}
