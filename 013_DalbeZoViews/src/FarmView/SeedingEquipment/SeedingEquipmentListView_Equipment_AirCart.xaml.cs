/*
 * Code-behind for the air cart entry within the seeding equipment list; construction only loads
 * the control's markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    /// <summary>
    /// Interaction logic for SeedingEquipmentListView_Equipment_AirCart.xaml
    /// </summary>
    public partial class SeedingEquipmentListView_Equipment_AirCart : UserControl
    {
        public SeedingEquipmentListView_Equipment_AirCart()
        {
            InitializeComponent();
        }
    }
}
