/*
 * Code-behind for the add-observations user control; it only loads its markup.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.VRZoneReportsWPF
{
    public partial class VRZoneReportAddObservations_View : UserControl
    {

        public VRZoneReportAddObservations_View()
        {
            InitializeComponent();
        }
    }
}
