/*
 * Code-behind for the control that shows one bay map report's details; its constructor only loads
 * the XAML markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.BayMapReports.BayMapReportMainViews
{
    /// <summary>
    /// Interaction logic for BayMapReportMainView_Report_View.xaml
    /// </summary>
    public partial class BayMapReportMainView_Report_View : UserControl
    {
        public BayMapReportMainView_Report_View()
        {
            InitializeComponent();
        }
    }
}
