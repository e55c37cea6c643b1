/*
 * Code-behind for the main VR zone reports view; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.VRZoneReportsWPF
{
    /// <summary>
    /// Interaction logic for VRZoneReportsWPF_View.xaml
    /// </summary>
    public partial class VRZoneReportsWPF_View : UserControl
    {
        public VRZoneReportsWPF_View()
        {
            InitializeComponent();
        }
    }
}
