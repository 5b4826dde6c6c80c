/*
 * Drives a customer profile screen that shows name, birthday, gender, email, a masked password and
 * an address, and lets the address be edited. Customer data arrives through OnCustomerInfoUpdated,
 * and InitProfile copies it into bindable properties. Setting IsEditMode rebuilds the row list: a
 * flat Items list on iOS, or two sectioned header rows in AndroidItems on other platforms.
 * EditModeCommand snapshots the address before editing; Save sends the edited Address to the
 * customer service, while Cancel or a failed save copies the snapshot back. A flag set by
 * DeleteAccountCommand makes the appear and disappear handlers skip the refresh and the edit-mode
 * reset on iOS while the delete confirmation is up.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Data.Core;
using QuasaDex.MvvmCross.Core;
using QuasaDex.Resources.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;

namespace ObriVex.Core
{
    public class ProfileViewModel:AbstractCustomerInfoViewModel
    {
        /// <summary>
        /// Read by every row builder and row command; only the IsEditMode setter changes it, and
        /// that setter also rebuilds the row lists.
        /// </summary>
        bool _isEditMode;
        /// <summary>
        /// Raw flag; the public getter also requires iOS, so setting it on other platforms has no
        /// visible effect.
        /// </summary>
        bool _willShowDeleteAlertInIphone;

        string _firstName;
        string _lastName;
        DateTime _birthdate;
        string _gender;
        string _email;
        Address _address;
        string _mobileNumber;
        string _street;
        string _streetNumber;
        string _zipCode;

        /// <summary>
        /// Field-by-field copy of Address taken when editing starts. It stays null until
        /// EditModeCommand runs with a non-null Address, and while it is null, RevertAddress does
        /// nothing.
        /// </summary>
        Address _oldAddress;
        IList<ProfileViewItem> _items;
        IList<ProfileViewItem> _androidItems;

        public ProfileViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService)
            : base(exceptionReportingService, customerProcessService)
        { }

        public bool WillShowDeleteAlertInIphone
        {
            get
            {
                // Both conditions must hold, so on Android this is always false and the lifecycle
                // handlers behave normally there.
                return Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS && _willShowDeleteAlertInIphone;
            }
            set 
            {
                _willShowDeleteAlertInIphone = value;
            }
        }

        public bool IsEditMode 
        { 
            get
            {
                return _isEditMode;
            }
            set
            {
                _isEditMode = value;

                // The list is rebuilt before the change is raised, so a view reacting to
                // IsEditMode already finds the new Items or AndroidItems.
                InitializeTableViewList();

                RaisePropertyChanged("IsEditMode");
            }
        }

        public string FirstName
        {
            get 
            { 
                return _firstName;
            }   
            set
            {
                _firstName = value;
                RaisePropertyChanged("FirstName");

                // Rows copy FirstName when they are built, so this notification only makes views
                // re-read the existing lists; their contents change only when IsEditMode rebuilds
                // them.
                RaisePropertyChanged(()=>Items);
                RaisePropertyChanged(()=>AndroidItems);
            }
        }

        public string LastName
        {
            get 
            { 
                return _lastName;
            }   
            set
            {
                _lastName = value;
                RaisePropertyChanged("LastName");

                RaisePropertyChanged(()=>Items);
                RaisePropertyChanged(()=>AndroidItems);
            }
        }

        public string BirthdateDisplayString
        {
            // Before InitProfile runs, Birthdate is default(DateTime), and that value is what gets
            // formatted.
            get { return Birthdate.ToDotNotation (); }
        }

        public DateTime Birthdate
        {
            get 
            { 
                return _birthdate;
            }   
            set
            {
                _birthdate = value;
                RaisePropertyChanged("Birthdate");

                RaisePropertyChanged(()=>Items);
                RaisePropertyChanged(()=>AndroidItems);
            }
        }

        public string Gender
        {
            get 
            { 
                return _gender;
            }   
            set
            {
                _gender = value;
                RaisePropertyChanged("Gender");

                RaisePropertyChanged(()=>Items);
                RaisePropertyChanged(()=>AndroidItems);
            }
        }

        public string Email
        {
            get 
            { 
                return _email;
            }   
            set
            {
                _email = value;
                RaisePropertyChanged("Email");

                RaisePropertyChanged(()=>Items);
                RaisePropertyChanged(()=>AndroidItems);
            }
        }

        public string Password {
            get {
                // A fixed mask, whatever the account holds; the password rows show only this
                // value.
                return "**********";
            }
        }

        public string MobileNumberDisplayString
        {
            get
            {
                // MobileNumber falls back to an empty string, so this never sees null.
                return MobileNumber.ToString();
            }
        }

        public Address Address
        {
            get 
            { 
                return _address;
            }   
            // Replacing the instance raises only Address. Rows built earlier keep their reference
            // to the old object until the list is rebuilt.
            set
            {
                _address = value;
                RaisePropertyChanged("Address");
            }
        }

        public string MobileNumber
        {
            get 
            { 
                // A null phone reads as "", so display strings and bindings never get null.
                return _mobileNumber ??  ""; 
            }   
            set
            {
                _mobileNumber = value;
                RaisePropertyChanged("MobileNumber");

                RaisePropertyChanged(()=>MobileNumberDisplayString);

                RaisePropertyChanged(()=>Items);
                RaisePropertyChanged(()=>AndroidItems);
            }
        }

        public string Street
        {
            get 
            { 
                // Null falls back to "" here, but StreetNumber has no such fallback.
                return _street ??  ""; 
            }   
            set
            {
                _street = value;
                RaisePropertyChanged("Street");

                RaisePropertyChanged(()=>Items);
                RaisePropertyChanged(()=>AndroidItems);
                RaisePropertyChanged(()=>IOSStreetDisplaystring);
            }
        }

        public string IOSStreetDisplaystring
        {
            get
            {
                // The two values are joined with no separator, so Street "Main" and StreetNumber
                // "5" give "Main5". A null StreetNumber adds nothing, because string concatenation
                // treats null as empty.
                return Street + StreetNumber;
            }
        }

        public string StreetNumber
        {
            get 
            { 
                return _streetNumber;
            }   
            set
            {
                _streetNumber = value;
                RaisePropertyChanged("StreetNumber");

                RaisePropertyChanged(()=>Items);
                RaisePropertyChanged(()=>AndroidItems);
                RaisePropertyChanged(()=>IOSStreetDisplaystring);
            }
        }

        public string ZipCodeDisplayString
        {
            get
            {
                // ZipCode falls back to "", so ToString here never runs on null.
                return ZipCode.ToString();
            }
        }

        public string ZipCode
        {
            get 
            { 
                return _zipCode ??  ""; 
            }   
            set
            {
                _zipCode = value;
                RaisePropertyChanged("ZipCode");

                RaisePropertyChanged(()=>ZipCodeDisplayString);
                RaisePropertyChanged(()=>Items);
                RaisePropertyChanged(()=>AndroidItems);
            }
        }
    
        /// <summary>
        /// Holds an ObservableCollection on iOS. The builder also assigns a new empty one on other
        /// platforms, where rows go into AndroidItems instead.
        /// </summary>
        public IList<ProfileViewItem> Items
        {
            get 
            { 
                return _items;
            }   
            set
            {
                _items = value;
                RaisePropertyChanged("Items");
            }
        }

        /// <summary>
        /// Two ProfileHeaderViewItem sections whose child Items hold the rows. This is only
        /// assigned on platforms other than iOS.
        /// </summary>
        public IList<ProfileViewItem> AndroidItems
        {
            get 
            { 
                return _androidItems;
            }   
            set
            {
                _androidItems = value;
                RaisePropertyChanged("AndroidItems");
            }
        }
            
        public IMvxCommand EditModeCommand
        {
            // Each read creates a new command object.
            get
            {
                return new MvxCommand(() =>
                {
                    // The snapshot must be taken before edit mode starts, while Address still
                    // holds the saved values; the rebuild that follows gives editable address rows
                    // bound to the same Address.
                    RetainAddress();
                    IsEditMode = true;
                });
            }
        }   
            
        /// <summary>
        /// Edit mode is turned off before the request, so the list rebuilds as read-only while
        /// saving. If the update fails, the exception is reported and the old snapshot is
        /// restored, as Cancel does.
        /// </summary>
        public IMvxCommand SaveCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    IsLoading = true;
                    IsEditMode = false;

                    try
                    {
                        // Sends the same Address instance that the editable rows are bound to, so
                        // whatever was typed into them is what gets submitted.
                        await _customerProcessService.UpdateCustomerAddress (Address);
                    }
                    catch (Exception ex)
                    {
                        RevertAddress();
                        // The rebuild caused at the start of the save ran before RevertAddress, so
                        // setting edit mode again rebuilds the list and the rows pick up the
                        // restored values.
                        IsEditMode = false;
                        ex.ReportException ();
                    }
                    finally
                    {
                        // Runs on both success and failure, so the loading state is cleared either
                        // way.
                        IsLoading = false;    
                    }
                });
            }
        }

        public IMvxCommand CancelCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Reverting first means the rebuild triggered by the next line shows the
                    // snapshot values in the read-only rows.
                    RevertAddress();
                    IsEditMode = false;
                });
            }
        }

        public IMvxCommand EditAccountDetailCommand
        {
            get
            {
                return new MvxCommand<ProfileViewItem>((obj) =>
                {
                    // Items is built on iOS without the first-name, last-name, birthday and gender
                    // rows, so in edit mode its index 0 is email and index 1 is password. Adding 2
                    // maps those onto the same numbers as the full layout, where email is 2 and
                    // password is 3. An item that is not in the list gives -1, which becomes 1 on
                    // iOS, and neither branch runs; so does any row in view mode, where the rows
                    // only show, as on other platforms.
                    int currentIndex = Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS ? (IsEditMode ? Items.IndexOf(obj) + 2 : -1) : Items.IndexOf(obj);

                    // Index 0 and 1 are never handled, so the name rows do nothing through this
                    // command; only email and password open an editor.
                    if(currentIndex == 2) //pass index value for emailitem
                    {
                        // The current email is passed as a navigation parameter for the edit
                        // screen to start from.
                        ShowViewModel<EditAccountEmailViewModel>(new {email = Email });
                    }
                    else if(currentIndex == 3) //pass index value for password item
                    {
                        ShowViewModel<EditAccountPasswordViewModel>();
                    }
                });
            }
        }

        public IMvxCommand DeleteAccountCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Set before navigating, so that this view model's disappear and later appear
                    // handlers see it and leave edit mode and the data alone while the
                    // confirmation screen is shown on iOS.
                    WillShowDeleteAlertInIphone = true;
                    ShowViewModel<DeleteAccountConfirmationViewModel>();
                });
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand (() => {
                    Close (this);
                });
            }
        }

        public override void OnViewModelWillAppear()
        { 
            // While the iOS delete confirmation is pending, the base refresh is skipped, so
            // returning from that screen does not reload the profile.
            if (!WillShowDeleteAlertInIphone)
            {
                base.OnViewModelWillAppear();
            }
        }

        protected override void OnCustomerInfoUpdated()
        {
            // The base handler runs first; the Customer read just below is expected to be current
            // by then.
            base.OnCustomerInfoUpdated();

            // While editing, incoming customer data is ignored, so a refresh cannot overwrite
            // address changes that have not been saved. The screen picks the data up on the next
            // update after edit mode ends.
            if (!IsEditMode)
            {  
                InitProfile(Customer);
            }
        }

        public override void OnViewModelWillDisappear()
        { 
            base.OnViewModelWillDisappear();

            if (!WillShowDeleteAlertInIphone)
            {
                // Leaving the screen normally drops edit mode without reverting Address, so
                // unsaved edits stay in the in-memory object until the next profile load replaces
                // it.
                IsEditMode = false;
            }
        }

        public void OnViewModelWillResume()
        { 
            // Calls the base refresh directly, unlike OnViewModelWillAppear, which skips it while
            // the delete flag is set.
            UpdateCustomerInfo();
        }

        void RetainAddress()
        {
            if (Address != null)
            {
                // A fresh instance is needed because the rows edit Address in place. Keeping the
                // reference alone would let the edits change the snapshot too.
                _oldAddress = new Address();
                _oldAddress.Street = Address.Street;
                _oldAddress.StreetNumber = Address.StreetNumber;
                _oldAddress.City = Address.City;
                _oldAddress.Zip = Address.Zip;
                _oldAddress.Phone = Address.Phone;
            }
        }

        void RevertAddress()
        {
            if (_oldAddress != null)
            {
                // Values are copied back into the existing Address rather than replacing it, so
                // the object shared with the rows and with the save call is the one restored. Only
                // these five fields are restored.
                Address.Street = _oldAddress.Street;
                Address.StreetNumber = _oldAddress.StreetNumber;
                Address.City = _oldAddress.City;
                Address.Zip = _oldAddress.Zip;
                Address.Phone = _oldAddress.Phone;
            }
        }

        /// <summary>
        /// Sets the simple properties first and sets IsEditMode last among the row inputs, because
        /// only that setter rebuilds the lists. The rebuild therefore captures the new name,
        /// birthday, gender, email and address.
        /// </summary>
        void InitProfile(Customer customer)
        {
            FirstName = customer.FirstName;
            LastName = customer.LastName;
            Gender = SetTextForGender(customer.Gender);
            Birthdate = customer.DateOfBirth;
            Email = customer.Email;

            // A customer without an address gets an empty one, so the address rows, ZipCode and
            // MobileNumber always have an object to read.
            Address = customer.Address ?? new Address();
            IsEditMode = false;

            // These run after the rebuild. They raise change notifications but do not rebuild the
            // rows; the address rows read Address directly.
            ZipCode = Address.Zip;
            MobileNumber = Address.Phone;
        }

        string SetTextForGender(Gender gender)
        {
            // Any value other than Sir gets the female label, so there is no third outcome.
            if (gender == Core.Gender.Sir)
            {
                return NMResources.GetString("CommonGenderMale");
            }
            else
            {
                return NMResources.GetString("CommonGenderFemale");
            }
        }

        void InitializeTableViewList()
        {
            // A new collection on every call, including on other platforms, where it stays empty.
            Items = new ObservableCollection<ProfileViewItem>();

            if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
            {
                // In view mode iOS shows seven rows: four personal rows, then email, password and
                // address. In edit mode the personal rows are left out, leaving three rows, which
                // is the layout the index mapping in EditAccountDetailCommand relies on.
                if (!IsEditMode)
                {
                    Items.Add(new ProfileKeyValueViewItem{ Key =  NMResources.GetString ("ProfileViewModelFirstNameLabelTitle"), 
                        Value = FirstName});
                    Items.Add(new ProfileKeyValueViewItem{ Key =  NMResources.GetString ("ProfileViewModelLastNameLabelTitle"), 
                        Value = LastName});
                    Items.Add(new ProfileKeyValueViewItem{ Key =  NMResources.GetString ("ProfileViewModelBirthdayLabelTitle"), 
                        Value =BirthdateDisplayString});
                    Items.Add(new ProfileKeyValueViewItem{ Key =  NMResources.GetString ("ProfileViewModelGenderLabelTitle"), 
                        Value = Gender});
                }

                Items.Add(new ProfileKeyValueViewItem { Key = NMResources.GetString("ProfileViewModelEmailLabelTitle"), 
                    Value = Email});

                Items.Add(new ProfileKeyValueViewItem { Key = NMResources.GetString("ProfileViewModelPasswordLabelTitle"), 
                    Value =Password }); 

                // A single address row holds the whole shared Address object rather than one row
                // per field.
                Items.Add (new ProfileAddressViewItem {
                    Address = this.Address,
                    HasSeparator = false
                });
            }
            else
            {
                // Built in a local list and assigned once at the end, so AndroidItems raises a
                // single change with both sections complete.
                List<ProfileViewItem> items = new List<ProfileViewItem>();
                items.Add(new ProfileHeaderViewItem
                    {
                        Value = NMResources.GetString("ProfileViewFirstSectionTitle"),
                        Items = new List<ProfileViewItem>()
                        {
                            { 
                                new ProfileKeyValueViewItem
                                { 
                                    Key =  NMResources.GetString("ProfileViewModelFirstNameLabelTitle"), 
                                    Value = FirstName,
                                    Image = new ImageResource
                                    {
                                        ResourceName = "ic_account_name"  
                                    },
                                    IsInEditMode = false,
                                    IsEdittable = false,
                                    HasImage = true,
                                    Command = new MvxCommand(() => 
                                    {
                                        // The command is attached in both modes, but it acts only
                                        // when checked at tap time in edit mode; in view mode a
                                        // tap does nothing.
                                        if(IsEditMode)
                                        {
                                            // editSurname is false here and true for the last-name
                                            // row; both rows pass both names.
                                            ShowViewModel<EditAccountNameViewModel>(new {firstName = FirstName, lastName = LastName, editSurname = false});
                                        }
                                    })
                                }
                            },
                            { 
                                new ProfileKeyValueViewItem
                                { 
                                    Key =  NMResources.GetString("ProfileViewModelLastNameLabelTitle"), 
                                    Value = LastName,
                                    Image = new ImageResource
                                    {
                                        ResourceName = "ic_account_name"
                                    },
                                    IsInEditMode = false,
                                    IsEdittable = false,
                                    HasImage = true,
                                    Command = new MvxCommand(() => 
                                    {
                                        if(IsEditMode)
                                        {
                                            ShowViewModel<EditAccountNameViewModel>(new {firstName = FirstName, lastName = LastName,editSurname = true});
                                        }
                                     })
                                }
                            },
                            { 
                                new ProfileKeyValueViewItem
                                {
                                    // Birthday and gender rows have no command, so tapping them
                                    // does nothing in either mode.
                                    Key =  NMResources.GetString("ProfileViewModelBirthdayLabelTitle"), 
                                    Value =BirthdateDisplayString,
                                    Image = new ImageResource
                                    {
                                        ResourceName = "ic_account_birthday"
                                    },
                                    IsInEditMode = false,
                                    IsEdittable = false,
                                    HasImage = true
                                }
                            },
                            { 
                                new ProfileKeyValueViewItem
                                {
                                    Key =  NMResources.GetString("ProfileViewModelGenderLabelTitle"), 
                                    Value = Gender,
                                    Image = new ImageResource
                                    {
                                        ResourceName = "ic_account_sex"
                                    },
                                    IsInEditMode = false,
                                    IsEdittable = false,
                                    HasImage = true
                                }
                            },
                            { 
                                new ProfileKeyValueViewItem
                                {
                                    Key = NMResources.GetString("ProfileViewModelEmailLabelTitle"),
                                    Value = Email,
                                    Image = new ImageResource
                                    {
                                        ResourceName = "ic_account_email"
                                    },
                                    IsInEditMode = IsEditMode, 
                                    IsEdittable = false,
                                    HasImage = true,
                                    Command = new MvxCommand(() => 
                                                             { if(IsEditMode) ShowViewModel<EditAccountEmailViewModel>(new { email = Email });
                                    })
                                }
                            },
                            { 
                                new ProfileKeyValueViewItem
                                {
                                    Key = NMResources.GetString("ProfileViewModelPasswordLabelTitle"), 
                                    Value = Password,
                                    Image = new ImageResource
                                    {
                                        ResourceName = "ic_account_password"
                                    },
                                    IsInEditMode = IsEditMode,
                                    IsEdittable = false,
                                    HasImage = true,
                                    Command = new MvxCommand(() => 
                                    {
                                        if(IsEditMode)
                                        {
                                            ShowViewModel<EditAccountPasswordViewModel>();
                                        }
                                      })
                                }
                            }
                        }
                    });

                items.Add(new ProfileHeaderViewItem
                    {
                        Value = NMResources.GetString("ProfileViewSecondSectionTitle"),
                        Items = new List<ProfileViewItem>()
                        {
                            { 
                                new ProfileAddressKeyValueViewItem
                                { 
                                    // Every address row holds the same Address instance, and
                                    // AddressElement picks which of its fields the row shows.
                                    // IsEdittable follows the mode at build time, so a rebuild is
                                    // needed to switch it.
                                    Key =  NMResources.GetString("ProfileViewSecondSectionPhoneLabel"), 
                                    Address = this.Address,
                                    IsEdittable = IsEditMode,
                                    HasImage = false,
                                    AddressElement = AddressElement.Phone
                                }
                            },
                            { 
                                new ProfileAddressKeyValueViewItem
                                { 
                                    Key =  NMResources.GetString("ProfileViewSecondSectionStreetLabel"), 
                                    Address = this.Address,
                                    IsEdittable = IsEditMode,
                                    HasImage = false,
                                    AddressElement = AddressElement.Street
                                }
                            },
                            { 
                                new ProfileAddressKeyValueViewItem
                                { 
                                    Key =  NMResources.GetString("ProfileViewSecondSectionStreetNumberLabel"), 
                                    Address = this.Address,
                                    IsEdittable = IsEditMode,
                                    HasImage = false,
                                    AddressElement = AddressElement.StreetNumber
                                    
                                }
                            },
                            { 
                                new ProfileAddressKeyValueViewItem
                                { 
                                    Key =  NMResources.GetString("ProfileViewSecondSectionZipLabel"), 
                                    Address = this.Address,
                                    IsEdittable = IsEditMode,
                                    HasImage = false,
                                    AddressElement = AddressElement.Zip
                                }
                            },
                            { 
                                new ProfileAddressKeyValueViewItem
                                { 
                                    Key =  NMResources.GetString("ProfileViewSecondSectionCityLabel"), 
                                    Address = this.Address,
                                    IsEdittable = IsEditMode,
                                    HasImage = false,
                                    AddressElement = AddressElement.City
                                }
                            },
                            { 
                                new ProfileViewButtonViewItem
                                {
                                    // Reads DeleteAccountCommand once, when the list is built, and
                                    // keeps that command instance for the button.
                                    Value = NMResources.GetString("ProfileViewDeleteMembershipButtonTitle"),
                                    Command = DeleteAccountCommand
                                }
                            }
                        }
                    });

                AndroidItems = items;
            }

        }
    }
}
