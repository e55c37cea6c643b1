/*
 * Two WPF value converters map a status type string to a display brush and to a FontAwesome icon,
 * for the same four names: Info, Warning, Error and Success. Matching is exact and case-sensitive.
 * Any other string, or a value that is not a string, gets gray or a question-circle icon. Both
 * converters are one-way, and ConvertBack returns null.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using FontAwesome.WPF;

namespace DalbeZo.Views
{
    public class StatusTypeToColorConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string statusType)
            {
                // A new brush is created on each call; for example, "Warning" gives orange while
                // "warning" falls through to gray.
                return statusType switch
                {
                    "Info" => new SolidColorBrush(Colors.Blue),
                    "Warning" => new SolidColorBrush(Colors.Orange),
                    "Error" => new SolidColorBrush(Colors.Red),
                    "Success" => new SolidColorBrush(Colors.Green),
                    _ => new SolidColorBrush(Colors.Gray)
                };
            }
            return new SolidColorBrush(Colors.Gray);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class StatusTypeToIconConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string statusType)
            {
                // The icons line up case for case with the colours; for example, Error pairs red
                // with TimesCircle.
                return statusType switch
                {
                    "Info" => FontAwesomeIcon.InfoCircle,
                    "Warning" => FontAwesomeIcon.ExclamationTriangle,
                    "Error" => FontAwesomeIcon.TimesCircle,
                    "Success" => FontAwesomeIcon.CheckCircle,
                    _ => FontAwesomeIcon.QuestionCircle
                };
            }
            return FontAwesomeIcon.QuestionCircle;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
