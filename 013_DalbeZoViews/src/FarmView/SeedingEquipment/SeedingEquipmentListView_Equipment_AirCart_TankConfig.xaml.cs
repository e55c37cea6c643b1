/*
 * Code-behind for an air cart tank configuration entry in the list; the constructor only loads the
 * control's markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    /// <summary>
    /// Interaction logic for SeedingEquipmentListView_Equipment_AirCart_TankConfig.xaml
    /// </summary>
    public partial class SeedingEquipmentListView_Equipment_AirCart_TankConfig : UserControl
    {
        public SeedingEquipmentListView_Equipment_AirCart_TankConfig()
        {
            InitializeComponent();
        }
    }
}
