/*
 * Code-behind for a WPF user control whose layout and bindings all live in its XAML; this class
 * only constructs it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    /// <summary>
    /// Interaction logic for SeedingEquipmentListView_Equipment_AirDrill_View.xaml
    /// </summary>
    public partial class SeedingEquipmentListView_Equipment_AirDrill_View : UserControl
    {
        public SeedingEquipmentListView_Equipment_AirDrill_View()
        {
            // Builds the visual content declared in the XAML, so it must run before anything uses
            // the control's named elements.
            this.InitializeComponent();
        }
    }
}
