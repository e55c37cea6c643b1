namespace DalbeZo.Views.Crops.FarmFieldCropPlantingsView_WPF
{
    /// <summary>
    /// A crop planting form that can load its planting again.
    /// </summary>
    public interface IFarmFieldCropPlantingsFormControl
    {
        void RefreshData();
    }

    /// <summary>
    /// A view model that takes the crop variety picked on one of its variety buttons.
    /// </summary>
    public interface CropVarietySettableViewModel
    {
        void SetCropVariety(CropRecordsClientDB.CropVariety cropVariety);
    }
}
