/*
 * Code-behind for the WPF control that shows a single prescription row; its constructor only
 * builds the XAML-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.VariableRateMapReportWPF;
/// <summary>
/// Interaction logic for VariableRateMapReport_AddPrescriptions_Row_View.xaml
/// </summary>
public partial class VariableRateMapReport_AddPrescriptions_Row_View : UserControl
{
    public VariableRateMapReport_AddPrescriptions_Row_View()
    {
        InitializeComponent();
    }
}
