/*
 * Code-behind for the report row view; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.VRZoneReportsWPF
{
    /// <summary>
    /// Interaction logic for VRZoneReportsWPF_Row_View.xaml
    /// </summary>
    public partial class VRZoneReportsWPF_Row_View : UserControl
    {
        public VRZoneReportsWPF_Row_View()
        {
            InitializeComponent();
        }
    }
}
