/*
 * Code-behind for the add-prescriptions dialog's WPF control; its constructor only builds the
 * XAML-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.VariableRateMapReportWPF;
/// <summary>
/// Interaction logic for VariableRateMapReport_AddPrescriptions_View.xaml
/// </summary>
public partial class VariableRateMapReport_AddPrescriptions_View : UserControl
{
    public VariableRateMapReport_AddPrescriptions_View()
    {
        InitializeComponent();
    }
}
