/*
 * Code-behind for a single tank inside an air cart tank configuration; the constructor does
 * nothing beyond loading its markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    /// <summary>
    /// Interaction logic for SeedingEquipmentListView_Equipment_AirCart_TankConfig_Tank.xaml
    /// </summary>
    public partial class SeedingEquipmentListView_Equipment_AirCart_TankConfig_Tank : UserControl
    {
        public SeedingEquipmentListView_Equipment_AirCart_TankConfig_Tank()
        {
            InitializeComponent();
        }
    }
}
