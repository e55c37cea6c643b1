// Stand-in for WPF-UI's Wpf.Ui.Controls.CalendarDatePicker: a button that holds the picked date in Date (bound two-way
// by the views); the stand-in opens no calendar of its own.
using System;
using System.Windows;

namespace Wpf.Ui.Controls
{
    public class CalendarDatePicker : Button
    {
        public static readonly DependencyProperty DateProperty = DependencyProperty.Register(
            nameof(Date), typeof(DateTime?), typeof(CalendarDatePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public DateTime? Date
        {
            get => (DateTime?)GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }
    }
}
