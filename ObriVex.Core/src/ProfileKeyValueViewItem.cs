/*
 * Bindable row item for a profile list, holding a key, a value, an optional image and edit flags.
 * Each setter stores its value and raises a change notification under the property's name so bound
 * views refresh. The flags are independent of each other and of the data: nothing here sets
 * HasImage from Image or limits IsInEditMode to editable rows.
 */
using System.Windows.Input;

namespace ObriVex.Core
{
    public class ProfileKeyValueViewItem : ProfileViewItem
    {
        private string _key;
        private string _value;
        private ImageResource _image;
        private bool _isInEditMode;
        private bool _isEdittable;
        private bool _hasImage;

        public ProfileKeyValueViewItem()
        {
        }

        public string Key
		{
            get
            {
                return _key;
            }
            set
            {
                _key = value;
                RaisePropertyChanged("Key");
            }
        }

        public string Value
		{
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                RaisePropertyChanged("Value");
            }
        }

        public ImageResource Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
                RaisePropertyChanged("Image");
            }
        }

        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }
            set
            {
                _isInEditMode = value;
                RaisePropertyChanged("IsInEditMode");
            }
        }

        public bool IsEdittable
        {
            get
            {
                return _isEdittable;
            }
            set
            {
                _isEdittable = value;
                RaisePropertyChanged("IsEdittable");
            }
        }

        /// <summary>
        /// Set separately from Image; assigning an image does not update this flag.
        /// </summary>
        public bool HasImage
        {
            get
            {
                return _hasImage;
            }
            set
            {
                _hasImage = value;
                RaisePropertyChanged("HasImage");
            }
        }

        /// <summary>
        /// An auto-property with no change notification, so replacing it after the view has bound
        /// does not update the binding.
        /// </summary>
        public ICommand Command { get; set; }
    }
}
