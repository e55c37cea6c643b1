/*
 * Code-behind for the new plant stand report criteria view; it only builds the control from its
 * XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.PlantStandAddNewReport
{
    /// <summary>
    /// Interaction logic for PlantStandAddNewReportView.xaml
    /// </summary>
    public partial class PlantStandAddNewReportView : UserControl
    {
        public PlantStandAddNewReportView()
        {
            InitializeComponent();
        }
    }
}
