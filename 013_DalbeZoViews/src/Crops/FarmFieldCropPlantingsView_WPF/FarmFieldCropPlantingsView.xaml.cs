/*
 * Shows the crop plantings for one planting. SetCropPlanting stores the planting, hands it to the
 * view model and binds it; RefreshData reloads through the same path using the planting stored by
 * the last SetCropPlanting call.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Windows.Controls;

namespace DalbeZo.Views.Crops.FarmFieldCropPlantingsView_WPF
{
	public partial class FarmFieldCropPlantingsView : UserControl, IFarmFieldCropPlantingsFormControl
	{
		public FarmFieldCropPlantingsViewModel ViewModel { get; set; }
		CropPlanting cropPlanting;

		public FarmFieldCropPlantingsView()
		{
			this.InitializeComponent();
			ViewModel = new FarmFieldCropPlantingsViewModel();
		}

		public void SetCropPlanting(CropPlanting cropplanting)
		{
			cropPlanting = cropplanting;
			ViewModel.setCropPlanting(cropplanting);
			DataContext = this.ViewModel;
		}

		public void RefreshData()
		{
			SetCropPlanting(cropPlanting);
		}
	}
}
