/*
 * A binding converter that turns false into a grid row or column size taken from the converter
 * parameter, and every other input into zero pixels.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CropRecordsWPF
{
    public class InvertedBooleanToGridLengthConverter : IValueConverter
    {
        public object Convert(
            object value,
            System.Type targetType,
            object parameter,
            CultureInfo culture
        )
        {
            // Only a false bool with a string parameter gets a size; true, null or non-bool values
            // and a missing parameter all fall through to zero.
            if (value is bool booleanValue && !booleanValue && parameter is string lengthParameter)
            {
                if (lengthParameter.Equals("Auto", StringComparison.OrdinalIgnoreCase))
                {
                    return new GridLength(1, GridUnitType.Auto);
                }
                else if (lengthParameter.Equals("*", StringComparison.OrdinalIgnoreCase))
                {
                    return new GridLength(1, GridUnitType.Star);
                }
                else if (double.TryParse(lengthParameter, out double pixelValue))
                {
                    return new GridLength(pixelValue, GridUnitType.Pixel);
                }
            }
            return new GridLength(0, GridUnitType.Pixel);
        }

        /// <summary>
        /// Throws, so any binding using this converter must not write back.
        /// </summary>
        public object ConvertBack(
            object value,
            System.Type targetType,
            object parameter,
            CultureInfo culture
        )
        {
            throw new NotImplementedException();
        }
    }
}
