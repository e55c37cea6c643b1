/*
 * Code-behind for the prescription row view; it only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views;

public partial class FieldVariableRatePrescriptions_Prescription_View : UserControl
{
    public FieldVariableRatePrescriptions_Prescription_View()
    {
        InitializeComponent();
    }
}
