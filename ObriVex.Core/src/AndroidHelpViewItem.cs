/*
 * Bindable help entry holding an image, a title and details text; each setter stores its value and
 * raises a change notification for that property alone, and all three start as null.
 */
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
	public class AndroidHelpViewItem : HelpViewItem
	{
		private ImageResource _image;
		private string _title;
		private string _details;

		public AndroidHelpViewItem()
		{
		}

		#region Properties

		public ImageResource Image
		{
			get
			{
				return _image;
			}

			set
			{
				_image = value;
				RaisePropertyChanged(() => Image);
			}
		}

		public string Title
		{
			get
			{
				return _title;
			}

			set
			{
				_title = value;
				RaisePropertyChanged(() => Title);
			}
		}

		public string Details
		{
			get
			{
				return _details;
			}

			set
			{
				_details = value;
				RaisePropertyChanged(() => Details);
			}
		}

		#endregion

	}
}
