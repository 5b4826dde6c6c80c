/*
 * A profile list entry bound to one field of an Address, chosen by AddressElement. Value reads and
 * writes that field on the shared Address object, so edits go straight into it. Setting Address or
 * IsEdittable also raises a Value change, because both alter what Value returns. Read-only entries
 * show a default resource text when the field is null or empty, while editable entries show the
 * raw value.
 */
using QuasaDex.Resources.Core;
using System.Windows.Input;

namespace ObriVex.Core
{
	public class ProfileAddressKeyValueViewItem : ProfileViewItem
	{
		#region private variables

		private string _key;

		private Address _address;

		private ImageResource _image;

		private bool _isInEditMode;

		private bool _isEdittable;

		private bool _hasImage;

		#endregion

		public ProfileAddressKeyValueViewItem() : base()
		{
		}

		public string Key
		{
			get { return _key; }
			set
			{
				_key = value;
				RaisePropertyChanged("Key");
			}
		}

		public Address Address
		{
			get { return _address; }
			set
			{
				_address = value;
				RaisePropertyChanged("Address");
				RaisePropertyChanged(() => Value);
			}
		}

		/// <summary>
		/// Set this before reading Value. Any element other than Phone, Street, StreetNumber or Zip
		/// reads the City field.
		/// </summary>
		public AddressElement AddressElement { get; set; }

		public string Value
		{
			get 
            { 
                // Example: with IsEdittable false and an empty Zip, the default text is returned;
                // with IsEdittable true, the empty string is returned.
                string currentAddressValue = GetAddressElementValue(Address);
				if (IsEdittable)
				{
					return currentAddressValue;
				} else
				{
					if (!string.IsNullOrEmpty(currentAddressValue))
					{
						return currentAddressValue;
					} else
					{
						return NMResources.GetString("ProfileViewAdressKeyValueItemDefaultText");
					}
				}
            } 
            set
            {
				// Only the five listed elements are written. Any other AddressElement changes
				// nothing, but the Value notification is still raised.
				if (AddressElement == AddressElement.Phone) 
				{
					_address.Phone = value;
				} else if (AddressElement == AddressElement.Street) 
				{
					_address.Street = value;
				} else if (AddressElement == AddressElement.StreetNumber) 
				{
					_address.StreetNumber = value;
				} else if (AddressElement == AddressElement.Zip) 
				{
					_address.Zip = value;
				} else if (AddressElement == AddressElement.City) 
				{
					_address.City = value;
				}

                RaisePropertyChanged ("Value");
            }
		}

		public ImageResource Image
		{
			get { return _image; }
			set
			{
				_image = value;
				RaisePropertyChanged("Image");
			}
		}

		public bool IsInEditMode
		{
			get { return _isInEditMode; }
			set
			{
				_isInEditMode = value;
				RaisePropertyChanged("IsInEditMode");
			}
		}

		public bool IsEdittable
		{
			get { return _isEdittable; }
			set
			{
				_isEdittable = value;
				RaisePropertyChanged("IsEdittable");
				RaisePropertyChanged(() => Value);
			}
		}

		public bool HasImage
		{
			get { return _hasImage; }
			set
			{
				_hasImage = value;
				RaisePropertyChanged("HasImage");
			}
		}

		public ICommand Command { get; set; }

		#region private helper

		private string GetAddressElementValue(Address address)
		{
			if (AddressElement == AddressElement.Phone)
			{
				return _address.Phone;
			} else if (AddressElement == AddressElement.Street)
			{
				return _address.Street;
			} else if (AddressElement == AddressElement.StreetNumber)
			{
				return _address.StreetNumber;
			} else if (AddressElement == AddressElement.Zip)
			{
				return _address.Zip;
			} else 
			{
				return _address.City;
			}
		}

		#endregion

	}

}
