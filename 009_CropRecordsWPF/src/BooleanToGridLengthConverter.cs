/*
 * Turns a bool into a GridLength for a grid row or column. True gives a size picked by the
 * converter parameter, while false or a non-bool value collapses it to zero pixels.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CropRecordsWPF;

public class BooleanToGridLengthConverter : IValueConverter
{
    public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool boolValue)
        {
            if (boolValue)
            {
                // Convert Boolean to Grid Row/Column Width.
                switch (parameter)
                {
                    case string paramString when paramString.Equals("Auto", StringComparison.OrdinalIgnoreCase):
                        return new GridLength(1, GridUnitType.Auto);
                    case string paramString when paramString.Equals("*", StringComparison.OrdinalIgnoreCase):
                        return new GridLength(1, GridUnitType.Star);
                    // Any other numeric string becomes a fixed pixel length: "40" gives 40 pixels.
                    // double.TryParse reads it with the current culture.
                    case string paramString when double.TryParse(paramString, out double d):
                        return new GridLength(d, GridUnitType.Pixel);
                }
            }
        }

        // Reached for false, for non-bool input, for a non-string parameter, and for a string that
        // is neither Auto, * nor a number, so the row or column is hidden.
        return new GridLength(0, GridUnitType.Pixel);
    }

    public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
