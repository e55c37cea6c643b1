/*
 * Code-behind for the WPF user control behind the add-observation-to-report window; its
 * constructor only builds the layout defined in the control's XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.SwatMapReports.SwatMapAddObservationToReport
{
    /// <summary>
    /// Interaction logic for SwatMapAddObservationToReportView_View.xaml
    /// </summary>
    public partial class SwatMapAddObservationToReportView_View : UserControl
    {
        public SwatMapAddObservationToReportView_View()
        {
            InitializeComponent();
        }
    }
}
