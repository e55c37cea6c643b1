/*
 * Code-behind for the control that the report view model's add-observations action shows in a
 * fixed-size window; constructing it loads its XAML markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.BayMapReports.BayMapAddObservationToReport
{
    /// <summary>
    /// Interaction logic for BayMapAddObservationToReportView_View.xaml
    /// </summary>
    public partial class BayMapAddObservationToReportView_View : UserControl
    {
        public BayMapAddObservationToReportView_View()
        {
            InitializeComponent();

        }
    }
}
