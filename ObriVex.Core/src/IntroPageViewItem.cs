/*
 * Bindable data for one intro page: a title, header and footer, an image, and a flag for
 * aspect-fitted image display.
 */
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
	public class IntroPageViewItem : MvxNotifyPropertyChanged
	{
		#region Backing fields

		private string _title;
		private string _header;
		private string _footer;
		private ImageResource _image;
		private bool _aspectFittedImageMode;

		#endregion

		#region Properties

		public string Title {
			get {
				return _title;
			}
			// Every setter raises PropertyChanged even when the new value equals the old one, so
			// bound views refresh on any assignment.
			set {
				_title = value;
				RaisePropertyChanged(() => Title);
			}
		}

		public string Header {
			get {
				return _header;
			}
			set {
				_header = value;
				RaisePropertyChanged(() => Header);
			}
		}

		public string Footer {
			get {
				return _footer;
			}
			set {
				_footer = value;
				RaisePropertyChanged(() => Footer);
			}
		}

		public ImageResource Image {
			get {
				return _image;
			}
			set {
				_image = value;
				RaisePropertyChanged(() => Image);
			}
		}

		/// <summary>
		/// Nothing here reads this flag; the property only stores it and announces changes to
		/// bindings.
		/// </summary>
		public bool AspectFittedImageMode {
			get {
				return _aspectFittedImageMode;
			}
			set {
				_aspectFittedImageMode = value;
				RaisePropertyChanged(() => AspectFittedImageMode);
			}
		}

		#endregion
	}
}
