/*
 * Code-behind for the equipment section of the seeding equipment list; its constructor only loads
 * the markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public partial class SeedingEquipmentListView_Equipment : UserControl
    {
        public SeedingEquipmentListView_Equipment()
        {
            InitializeComponent();
        }


    }
}
