/*
 * Wraps one loyalty-points activity entry for list binding. Points, Date and Details are stored,
 * and each setter raises change notifications for itself and for the display property derived from
 * it. PointsDisplayString, HasMoreDetails, DateDisplayString and ColorHex have no backing field
 * and are recalculated from the stored values on every read.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
    public class AccountActivityViewItem : MvxNotifyPropertyChanged
    {
        #region Constructors

        public AccountActivityViewItem()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Positive points get an explicit plus sign, and zero or negative values use ToString as
        /// is, so 25 gives "+25", 0 gives "0" and -10 gives "-10". On Android "Ms" is then
        /// appended, giving "+25Ms".
        /// </summary>
        public virtual string PointsDisplayString
        {
            get
            {
                var result = "";
                if (Points > 0)
                {
                    result = "+" + Points;
                }
                else
                {
                    result = Points.ToString();
                }

                if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
                {
                    result += "Ms";
                }

                return result;
            }
        }

        private int _points;
        public int Points
        { 
            get
            { 
                return _points; 
            }
            set
            { 
                _points = value;
                this.RaisePropertyChanged(() => Points);
                // PointsDisplayString is derived from Points, so it is notified here as well;
                // without this, a bound label keeps the old text.
                this.RaisePropertyChanged(() => PointsDisplayString);
            }
        }

        public bool HasMoreDetails
        { 
            get
            { 
                // Both a null and an empty Details count as having no details.
                return (Details != null) && (Details.Length > 0); 
            }
        }

        private DateTime _date;
        public DateTime Date
        { 
            get
            { 
                return _date; 
            }
            set
            { 
                _date = value;
                this.RaisePropertyChanged(() => Date);
                this.RaisePropertyChanged(() => DateDisplayString);
            }
        }

        private string _details;
        public virtual string Details
        {
            get
            {
                return _details;
            }
            set
            {
                _details = value;
                this.RaisePropertyChanged(() => Details);
                this.RaisePropertyChanged(() => HasMoreDetails);
            }
        }

        public virtual string DateDisplayString
        { 
            get
            { 
                return Date.ToDotNotation();
            }
        }

        public virtual int ColorHex
        { 
            get
            { 
                // Only strictly positive points use turquoiseBlue; zero and negative points both
                // fall through to purple.
                if (Points > 0) 
                { 
                    return NMResources.GetColor("turquoiseBlue").ARGB; 
                }
                else
                {
                    return NMResources.GetColor("purple").ARGB;                            
                }
            }
        }

        #endregion
    }
}
