/*
 * Declares a WPF control with one string Header dependency property, registered in the static
 * constructor so it exists before any instance reads or sets it.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Controls.WPF;

public class HeaderedSeparator : Control
{
    public static DependencyProperty HeaderProperty;

    static HeaderedSeparator()
    {
        HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(HeaderedSeparator));
    }

    public string Header
    {
        get
        {
            return (string)GetValue(HeaderProperty);
        }
        set
        {
            SetValue(HeaderProperty, value);
        }
    }
}
