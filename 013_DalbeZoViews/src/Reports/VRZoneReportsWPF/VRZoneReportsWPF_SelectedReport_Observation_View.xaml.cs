/*
 * Code-behind for one observation line in a selected report; the constructor only loads its XAML
 * layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.VRZoneReportsWPF
{
    /// <summary>
    /// Interaction logic for VRZoneReportsWPF_SelectedReport_Observation_View.xaml
    /// </summary>
    public partial class VRZoneReportsWPF_SelectedReport_Observation_View : UserControl
    {
        public VRZoneReportsWPF_SelectedReport_Observation_View()
        {
            InitializeComponent();
        }
    }
}
