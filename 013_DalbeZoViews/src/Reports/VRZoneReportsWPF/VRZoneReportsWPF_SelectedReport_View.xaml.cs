/*
 * Code-behind for the selected-report detail view; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.VRZoneReportsWPF
{
    /// <summary>
    /// Interaction logic for VRZoneReportsWPF_SelectedReport_View.xaml
    /// </summary>
    public partial class VRZoneReportsWPF_SelectedReport_View : UserControl
    {
        public VRZoneReportsWPF_SelectedReport_View()
        {
            InitializeComponent();
        }
    }
}
