/*
 * Code-behind for the field prescriptions view; it only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views;

public partial class FieldVariableRatePrescriptions_View : UserControl
{
    public FieldVariableRatePrescriptions_View()
    {
        InitializeComponent();
    }
}
