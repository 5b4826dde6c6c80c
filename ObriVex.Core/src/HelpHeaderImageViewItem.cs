/*
 * Help-screen row that shows an image. It adds Image, which raises a change notification when set,
 * to the separator flag inherited from HelpViewItem.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using QuasaDex.Misc.Core.Device;


namespace ObriVex.Core
{
    public class HelpHeaderImageViewItem : HelpViewItem
    {
        private ImageResource _image;
        public ImageResource Image
        { 
            get
            { 
                return _image; 
            }
            set
            { 
                _image = value;
                this.RaisePropertyChanged(() => Image);
            }
        }
    }
}
