using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Helper
{
    public static class DatePickerHelper
    {
        public static readonly DependencyProperty BlackoutEndProperty = DependencyProperty.RegisterAttached(
            "BlackoutEnd",
            typeof(DateTime?),
            typeof(DatePickerHelper),
            new PropertyMetadata(null, OnBlackoutEndChanged));

        public static DateTime? GetBlackoutEnd(DependencyObject obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            return (DateTime?)obj.GetValue(BlackoutEndProperty);
        }

        public static void SetBlackoutEnd(DependencyObject obj, DateTime? value)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            obj.SetValue(BlackoutEndProperty, value);
        }

        /// <summary>
        /// Blacks out every date from DateTime.MinValue up to the new end. The end is pulled back
        /// to the day before the selected date when it would cover it. Each change adds a range and never
        /// removes the old ones.
        /// </summary>
        private static void OnBlackoutEndChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var datePicker = dependencyObject as DatePicker;
            // Attaching this property to anything other than a DatePicker throws.
            if (!(dependencyObject is DatePicker))
            {
                throw new ArgumentException("Expected a DatePicker object", "dependencyObject");
            }

            DateTime? newBlackoutEnd = (DateTime?)args.NewValue;
            if (newBlackoutEnd >= datePicker.SelectedDate)
            {
                newBlackoutEnd = datePicker.SelectedDate.Value.AddDays(-1);
            }
            // A null end gives default(DateTime), which is DateTime.MinValue, so the range is a
            // single day.
            datePicker.BlackoutDates.Add(new CalendarDateRange(DateTime.MinValue, newBlackoutEnd.GetValueOrDefault()));
        }
    }
}
