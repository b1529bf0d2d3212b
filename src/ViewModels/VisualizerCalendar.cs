using System;
using XamForms.Controls;

namespace MisaZa.ViewModels
{
    /// <summary>
    /// The replayer's date picks that the view model raises for the popup (start and end date).
    /// </summary>
    public class VisualizerCalendar
    {
        public event EventHandler<DateTimeEventArgs> OnDateClicked;
        public event EventHandler<DateTimeEventArgs> OnDateEndClicked;
    }
}
