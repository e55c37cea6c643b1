/*
 * Code-behind for the variable rate summary report view; the constructor only builds the
 * XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.VariableRateSummaryReportWPF
{
    /// <summary>
    /// Interaction logic for VariableRateSummaryReport_View.xaml
    /// </summary>
    public partial class VariableRateSummaryReport_View : UserControl
    {
        public VariableRateSummaryReport_View()
        {
            InitializeComponent();
        }
    }
}
