/*
 * Code-behind for the air drill configuration user control. Its constructor only builds the
 * components declared in the control's markup through InitializeComponent.
 */
using CropRecordsClientDB;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    /// <summary>
    /// Interaction logic for SeedingEquipmentListView_Equipment_AirDrill_AirDrillConfig_View.xaml
    /// </summary>
    public partial class SeedingEquipmentListView_Equipment_AirDrill_AirDrillConfig_View : UserControl
    {
        public SeedingEquipmentListView_Equipment_AirDrill_AirDrillConfig_View()
        {
            InitializeComponent();
        }
    }
}
