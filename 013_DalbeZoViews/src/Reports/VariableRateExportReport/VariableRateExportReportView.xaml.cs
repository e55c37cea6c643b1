/*
 * Code-behind for a WPF user control; its constructor only builds the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.VariableRateExportReport;
/// <summary>
/// Interaction logic for VariableRateExportReportView.xaml
/// </summary>
public partial class VariableRateExportReportView : UserControl
{
    public VariableRateExportReportView()
    {
        InitializeComponent();
    }
}
