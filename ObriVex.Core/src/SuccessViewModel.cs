/*
 * Confirmation screen shown after a profile or card edit. Init receives the LUMSuccessType and,
 * through the second overload, IsAlreadyLoggedIn. Setting SuccessType raises Title and Details,
 * which map the type to resource strings. CloseCommand decides where navigation returns. On phones
 * it always just closes this screen. On other form factors it returns to ProfileViewModel for
 * name, email and logged-in password edits, and to CardManagementViewModel for plastic card adds
 * and replacements.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace ObriVex.Core
{
    public class SuccessViewModel : LUViewModel
    {
        private bool _isAlreadyLoggedIn;
        private LUMSuccessType _successType;

        public bool IsAlreadyLoggedIn
        {
            get
            {
                return _isAlreadyLoggedIn;
            }
            set
            {
                // Read only by CloseCommand for PasswordEdit.
                _isAlreadyLoggedIn = value;
                RaisePropertyChanged("IsAlreadyLoggedIn");
            }
        }

        public LUMSuccessType SuccessType
        {
            get
            {
                return _successType;
            }
            set
            {
                _successType = value;
                RaisePropertyChanged("SuccessType");
                RaisePropertyChanged(() => Title);
                RaisePropertyChanged(() => Details);
            }
        }

        /// <summary>
        /// Five types have titles. Any other value yields an empty string rather than a
        /// missing-resource lookup.
        /// </summary>
        public string Title
        {
            get
            {
                if (SuccessType == LUMSuccessType.NameEdit)
                {
                    return NMResources.GetString("SuccessViewModelTitleNameEdit");
                }
                if (SuccessType == LUMSuccessType.EmailEdit)
                {
                    return NMResources.GetString("SuccessViewModelTitleEmailEdit");
                }
                if (SuccessType == LUMSuccessType.PasswordEdit)
                {
                    return NMResources.GetString("SuccessViewModelTitlePasswordEdit");
                }
                if (SuccessType == LUMSuccessType.AddPlasticCard)
                {
                    return NMResources.GetString("SuccessViewModelTitleAddPlasticCard");
                }
                if (SuccessType == LUMSuccessType.ReplacePlasticCard)
                {
                    return NMResources.GetString("SuccessViewModelTitleReplacePlasticCard");
                }
                return "";
            }
        }

        /// <summary>
        /// Uses the same type mapping as Title, and any unmapped type likewise yields an empty
        /// string.
        /// </summary>
        public string Details
        {
            get
            {
                if (SuccessType == LUMSuccessType.NameEdit)
                {
                    return NMResources.GetString("SuccessViewModelDetailsNameEdit");
                }
                if (SuccessType == LUMSuccessType.EmailEdit)
                {
                    return NMResources.GetString("SuccessViewModelDetailsEmailEdit");
                }
                if (SuccessType == LUMSuccessType.PasswordEdit)
                {
                    return NMResources.GetString("SuccessViewModelDetailsPasswordEdit");
                }
                if (SuccessType == LUMSuccessType.AddPlasticCard)
                {
                    return NMResources.GetString("SuccessViewModelDetailsAddPlasticCard");
                }
                if (SuccessType == LUMSuccessType.ReplacePlasticCard)
                {
                    return NMResources.GetString("SuccessViewModelDetailsReplacePlasticCard");
                }
                return "";
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Checked first, so on phones the success type and login flag play no part in
                    // where navigation goes.
                    if (MvvmCross.Platform.Mvx.Resolve<INMDeviceInfoService>().FormFactor == NMFormFactor.Phone)
                    {
                        Close(this);
                    }
                    else if (SuccessType == LUMSuccessType.NameEdit)
                    {
                        CloseToViewModel(typeof(ProfileViewModel));
                    }
                    else if (SuccessType == LUMSuccessType.EmailEdit)
                    {
                        CloseToViewModel(typeof(ProfileViewModel));
                    }
                    else if (SuccessType == LUMSuccessType.PasswordEdit)
                    {
                        // Example: the password editor passes isAlreadyLoggedIn true, so on a
                        // tablet this goes back to ProfileViewModel. If it is false, only this
                        // screen closes.
                        if (!IsAlreadyLoggedIn)
                        {
                            Close(this);
                        }
                        else
                        {
                            CloseToViewModel(typeof(ProfileViewModel));
                        }
                    }
                    else if (SuccessType == LUMSuccessType.AddPlasticCard)
                    {
                        CloseToViewModel(typeof(CardManagementViewModel));
                    }
                    else if (SuccessType == LUMSuccessType.ReplacePlasticCard)
                    {
                        // A type outside these branches makes the command do nothing on non-phone
                        // devices.
                        CloseToViewModel(typeof(CardManagementViewModel));
                    }
                });
            }
        }


        /// <summary>
        /// Leaves IsAlreadyLoggedIn unchanged, so it stays false unless set elsewhere.
        /// </summary>
        public void Init(LUMSuccessType successType)
        {
            SuccessType = successType;
        }

        public void Init(LUMSuccessType successType, bool isAlreadyLoggedIn)
        {
            SuccessType = successType;
            IsAlreadyLoggedIn = isAlreadyLoggedIn;
        }
    }
}
