// Stand-in of the XamForms.Controls.Calendar package: a date picker. It lists six weeks of dates around the
// selected date, one row a date; a tap on a row raises DateClicked with that date.
using System;
using System.Linq;
using Xamarin.Forms;

namespace XamForms.Controls
{
    public class DateTimeEventArgs : EventArgs
    {
        public DateTime DateTime { get; set; }
    }

    public class Calendar : ListView
    {
        public event EventHandler<DateTimeEventArgs> DateClicked;

        public Calendar()
        {
            ItemTemplate = new DataTemplate(() =>
            {
                var cell = new TextCell();
                cell.SetBinding(TextCell.TextProperty, ".", stringFormat: "{0:d}");
                return cell;
            });
            ItemTapped += (s, e) => DateClicked?.Invoke(this, new DateTimeEventArgs { DateTime = (DateTime)e.Item });
        }

        DateTime? selectedDate;
        public DateTime? SelectedDate
        {
            get => selectedDate;
            set
            {
                selectedDate = value;
                // Lists 42 days from 21 before the selected date, or today, instead of the real
                // calendar's month grid.
                var first = (value ?? DateTime.Today).Date.AddDays(-21);
                ItemsSource = Enumerable.Range(0, 42).Select(i => first.AddDays(i)).ToList();
            }
        }

        /// <summary>
        /// Styling values here are only stored and never drawn; the real calendar styles its grid
        /// with them.
        /// </summary>
        public Thickness Padding { get; set; }
        public Color DatesBackgroundColor { get; set; }
        public Color DatesTextColor { get; set; }
        public Color BorderColor { get; set; }
        public Color WeekdaysTextColor { get; set; }
        public Color WeekdaysBackgroundColor { get; set; }
        public Color DatesBackgroundColorOutsideMonth { get; set; }
        public Color TitleLabelTextColor { get; set; }
        public Color SelectedBorderColor { get; set; }
        public Color SelectedTextColor { get; set; }
        public Color TitleLeftArrowTextColor { get; set; }
        public Color TitleRightArrowTextColor { get; set; }
        public Color DisabledBackgroundColor { get; set; }
        public Color DisabledBorderColor { get; set; }
        public Color DisabledTextColor { get; set; }
        public Color DatesTextColorOutsideMonth { get; set; }
        public double DatesFontSize { get; set; }
        public double WeekdaysFontSize { get; set; }
        public double TitleLabelFontSize { get; set; }
        public double SelectedFontSize { get; set; }
        public double DisabledFontSize { get; set; }
        public int BorderWidth { get; set; }
        public int SelectedBorderWidth { get; set; }
        public int DisabledBorderWidth { get; set; }
        public bool DisableDatesLimitToMaxMinRange { get; set; }
    }
}
