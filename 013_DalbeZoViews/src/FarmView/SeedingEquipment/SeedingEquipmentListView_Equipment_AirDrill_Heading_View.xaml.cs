/*
 * Code-behind for a WPF user control that only builds its XAML-defined content and holds no state
 * or logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    /// <summary>
    /// Interaction logic for SeedingEquipmentListView_Equipment_AirDrill_Heading_View.xaml
    /// </summary>
    public partial class SeedingEquipmentListView_Equipment_AirDrill_Heading_View : UserControl
    {
        public SeedingEquipmentListView_Equipment_AirDrill_Heading_View()
        {
            // Loads the control's XAML and connects its named elements; without this call the
            // control would show nothing.
            this.InitializeComponent();
        }
    }
}
