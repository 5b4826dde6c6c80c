/*
 * Profile list row carrying an Address object. Setting Address raises a change notification, and
 * HasSeparator comes from ProfileViewItem, where it starts true.
 */
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
    public class ProfileAddressViewItem : ProfileViewItem
    {
         private Address _address;

        public Address Address
        {
            get
            { 
                return _address;
            }
            set
            { 
                _address = value;
                this.RaisePropertyChanged(() => Address);
            }
        }
    }
}
