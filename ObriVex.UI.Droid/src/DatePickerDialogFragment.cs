/*
 * Dialog fragment that shows a date picker as spinners and raises DateSelected with the chosen
 * date. GetDatePickerDialogFragment stores the selected date, and an optional minimum, in the
 * argument bundle as year, month and day. OnCreateDialog reads them back, turns the 1-based .NET
 * month into the 0-based month Android expects, and caps the range at today. OnDateSet turns the
 * picker's 0-based month back when it builds the event args.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System;
using Java.Util;
using Android.Content;

namespace ObriVex.UI.Droid
{
	public class DatePickerDialogFragment : DialogFragment, DatePickerDialog.IOnDateSetListener
	{
		/// <summary>
		/// Bundle keys. Values go into Arguments rather than fields because Android keeps a
		/// fragment's arguments when it recreates the fragment.
		/// </summary>
		const string SelectedYearBundleKey = "SelectedYearBundleKey";
		const string SelectedMonthBundleKey = "SelectedMonthBundleKey";
		const string SelectedDayBundleKey = "SelectedDayBundleKey";

        const string MinimumYearBundleKey = "MinimumYearBundleKey";
		const string MinimumMonthBundleKey = "MinimumMonthBundleKey";
		const string MinimumDayBundleKey = "MinimumDayBundleKey";

		public event EventHandler<DatePickerEventArgs> DateSelected;

		public static DatePickerDialogFragment GetDatePickerDialogFragment(DateTime selectedDate, DateTime minimumDate = default (DateTime))
		{
			DatePickerDialogFragment fragment = new DatePickerDialogFragment();
			fragment.Arguments = new Bundle();

			fragment.Arguments.PutInt(SelectedYearBundleKey, selectedDate.Year);
			fragment.Arguments.PutInt(SelectedMonthBundleKey, selectedDate.Month);
			fragment.Arguments.PutInt(SelectedDayBundleKey, selectedDate.Day);

            // A default minimum means there is no lower limit, so its keys are left out of the
            // bundle.
            if (minimumDate != default(DateTime))
			{
				fragment.Arguments.PutInt(MinimumYearBundleKey, minimumDate.Year);
				fragment.Arguments.PutInt(MinimumMonthBundleKey, minimumDate.Month);
				fragment.Arguments.PutInt(MinimumDayBundleKey, minimumDate.Day);
			}
                
			return fragment;
		}

		public class DatePickerEventArgs : EventArgs 
		{
			public DateTime DateTime { get; private set; }

			public DatePickerEventArgs(int year, int month, int day)
			{
				// The picker reports months from 0, hence month+1; for example, picker month 0
				// becomes month 1. The time is fixed at noon local time.
				DateTime = new DateTime(year, month+1, day, 12, 0, 0, DateTimeKind.Local);
			}
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			int selectedYear, selectedMonth, selectedDay;
            // -1 means no minimum date was given.
            var minimumYear = -1;
            var minimumMonth = -1;
			var minimumDay = -1;

			if (Arguments != null)
			{
				selectedYear = Arguments.GetInt(SelectedYearBundleKey);
				selectedMonth = Arguments.GetInt(SelectedMonthBundleKey) - 1;
				selectedDay = Arguments.GetInt(SelectedDayBundleKey);

                // GetInt returns 0 for a missing key, so a year of 0 means no minimum was stored.
                if (Arguments.GetInt(MinimumYearBundleKey) != default(int))
				{
					minimumYear = Arguments.GetInt(MinimumYearBundleKey);
					minimumMonth = Arguments.GetInt(MinimumMonthBundleKey) - 1;
					minimumDay = Arguments.GetInt(MinimumDayBundleKey);
				}
			}
			else
			{
				// Without arguments, the picker opens on today.
				var defaultDate = DateTime.Today;
				selectedYear = defaultDate.Year;
				selectedMonth = defaultDate.Month - 1;
				selectedDay = defaultDate.Day;
			}

			var dialog = new DatePickerDialog(Activity,this,selectedYear, selectedMonth, selectedDay);

            if (minimumYear != -1)
			{
				// GregorianCalendar also counts months from 0, which is why the minimum month was
				// reduced by one.
				dialog.DatePicker.MinDate = new GregorianCalendar(minimumYear, minimumMonth, minimumDay).TimeInMillis;
			}

			// SetMaxDate(0) gives the current day count since 1970-01-01 in milliseconds, so later
			// days cannot be picked.
			dialog.DatePicker.MaxDate = SetMaxDate(0);

			// Shows only the spinners, not the calendar grid.
			dialog.DatePicker.CalendarViewShown = false;

			return dialog;
		}

		public void OnDateSet(Android.Widget.DatePicker view, int year, int monthOfYear, int dayOfMonth)
		{
			// With no subscribers, the selection is dropped.
			if (DateSelected != null)
			{
				// The sender passed on is the picker widget, not the fragment.
				DateSelected(view,new DatePickerEventArgs(year, monthOfYear, dayOfMonth));
			}
		}

        /// <summary>
        /// Sets the default time in millis.
        /// </summary>
        /// <param name="days">Days from today, e.g. 1 = one day from today, -1 = one day before today</param>
        /// <returns></returns>
        public static long SetMaxDate(int days)
        {
            // diff.Days drops the time of day, so the result falls on a day boundary; days = 1
            // adds 86,400,000 ms, one day later.
            var start = DateTime.Now;
            var startofUnix = new System.DateTime(1970, 1, 1);
            var diff = start - startofUnix;
            var xDaysFromToday = diff.Days + days;

            var timeSpan = System.TimeSpan.FromDays(xDaysFromToday);

            return (long)timeSpan.TotalMilliseconds;
        }
	}

}
