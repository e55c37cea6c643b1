/*
 * Code-behind for one observation row control; it only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.VRZoneReportsWPF
{
    public partial class VRZoneReportAddObservations_ObservationRow_View : UserControl
    {
        public VRZoneReportAddObservations_ObservationRow_View()
        {
            InitializeComponent();
        }
    }
}
