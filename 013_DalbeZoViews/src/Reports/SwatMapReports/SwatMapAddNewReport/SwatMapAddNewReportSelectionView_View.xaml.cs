/*
 * Code-behind for the new-report selection control; it only loads the XAML layout, and the
 * bindings and commands live in its view model.
 */
using System.Windows.Controls;
using DalbeZo.Views.Reports.SwatMapReports.SwatMapAddNewReport;

namespace DalbeZo.Views.Reports.SwatMapReports.SwatMapAddNewReport
{
    /// <summary>
    /// Interaction logic for SwatMapAddNewReportSelectionView_View.xaml
    /// </summary>
    public partial class SwatMapAddNewReportSelectionView_View : UserControl
    {
        public SwatMapAddNewReportSelectionView_View()
        {
            InitializeComponent();
        }
    }
}
