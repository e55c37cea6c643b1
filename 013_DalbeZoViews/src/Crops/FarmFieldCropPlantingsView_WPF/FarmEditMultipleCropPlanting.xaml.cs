/*
 * Hosts the editor that adds crop plantings to several fields at once. The constructor creates the
 * view model, and SetMultipleCropPlanting loads the farm and crop year into it before making it
 * the DataContext, so bindings first see filled lists.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Crops.FarmFieldCropPlantingsView_WPF
{
    /// <summary>
    /// Interaction logic for FarmEditMultipleCropPlanting.xaml
    /// </summary>
    public partial class FarmEditMultipleCropPlanting : UserControl
    {


        public FarmEditMultipleCropPlantingsViewModel ViewModel { get; set; }

        public FarmEditMultipleCropPlanting()
        {
            InitializeComponent();
            ViewModel = new FarmEditMultipleCropPlantingsViewModel();
        }

        public void SetMultipleCropPlanting(CropRecordsApp App, Farm_Desktop farm, int cropYear)
        {


            ViewModel.SetFarmAndCropYear(App, farm, cropYear);

                DataContext = this.ViewModel;
            
        }

    }

}
