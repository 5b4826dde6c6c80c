/*
 * Bindable data for one news list entry, covering title, subtitle, button text, link, date, image
 * and colour, each raising a change notification when set. DateDisplayString is computed from Date
 * on each read, and NewsDetailsCommand is a plain settable command.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
    public class NewsViewItem : MvxNotifyPropertyChanged
    {
        private string _title;

        public string Title
        {
            get
            { 
                return _title; 
            }
            set
            { 
                _title = value;
                this.RaisePropertyChanged(() => Title);
            }
        }

        private string _subTitle;

        public string SubTitle
        {
            get
            { 
                return _subTitle; 
            }
            set
            { 
                _subTitle = value;
                this.RaisePropertyChanged(() => SubTitle);
            }
        }

        private string _buttonTitle;

        public string ButtonTitle
        {
            get
            { 
                return _buttonTitle;               
            }
            set
            { 
                _buttonTitle = value;
                this.RaisePropertyChanged(() => ButtonTitle);
            }
        }

        private string _url;

        public string Url
        {
            get
            { 
                return _url; 
            }
            set
            { 
                _url = value;
                this.RaisePropertyChanged(() => Url);
            }
        }

        public string DateDisplayString
        { 
            get
            { 
                return "Bis " + Date.ToDotNotation(); 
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
                // This is needed because DateDisplayString has no setter of its own; without it, a
                // bound date label keeps its old text.
                this.RaisePropertyChanged(() => DateDisplayString);
            }
        }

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

        private int _colorHex;

        /// <summary>
        /// The colour is stored exactly as set, unlike AccountActivityViewItem, where ColorHex is
        /// computed from Points.
        /// </summary>
        public int ColorHex
        {
            get
            { 
                return _colorHex; 
            }
            set
            { 
                _colorHex = value;
                this.RaisePropertyChanged(() => ColorHex);
            }
        }

        /// <summary>
        /// This auto-property raises no change notification, so a binding sees it only if it is set
        /// before the binding reads it.
        /// </summary>
        public IMvxCommand NewsDetailsCommand { get; set;}
    }
}
