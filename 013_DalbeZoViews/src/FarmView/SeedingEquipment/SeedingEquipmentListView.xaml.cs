/*
 * Code-behind for the seeding equipment list control, which only loads its markup, together with
 * an argument type that carries the farm a tab screen of this list is opened for.
 */
using System.Windows;
using System.Windows.Controls;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public partial class SeedingEquipmentListView : UserControl
    {

        public SeedingEquipmentListView()
        {
            InitializeComponent();
        }


    }

    /*
     *  Arguments required by SeedingEquipmentListview.
     */
    public class SeedingEquipmentListView_Args : Tab_Screen_Arg
    {
        public Farm_Desktop Farm { get; set; }
        public SeedingEquipmentListView_Args(Farm_Desktop farm)
        {
            this.Farm = farm;
        }
    }
}
