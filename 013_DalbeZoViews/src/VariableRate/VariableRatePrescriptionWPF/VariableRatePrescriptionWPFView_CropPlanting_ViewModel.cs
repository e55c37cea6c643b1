/*
 * One crop planting of the field, turned into display text for a row. SetCropPlanting copies the
 * planting's ID, crop year, crop and variety text and description; ID returns that planting ID and
 * is Guid.Empty until SetCropPlanting has run.
 */
using System;
using CropRecordsClientDB;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF;

/// <summary>
/// One crop planting of the field, offered in the change-crop popup of the prescription editor.
/// </summary>
public class VariableRatePrescriptionWPFView_CropPlanting_ViewModel : ViewModelBase
{
    private Guid cropPlantingID = Guid.Empty;
    public Guid CropPlantingID => cropPlantingID;
    public override Guid ID => cropPlantingID;

    private string cropYear = "";
    public string CropYear
    {
        get { return cropYear; }
        set { cropYear = value; RaisePropertyChanged("CropYear"); }
    }

    private string crop = "";
    public string Crop
    {
        get { return crop; }
        set { crop = value; RaisePropertyChanged("Crop"); }
    }

    private string description = "";
    public string Description
    {
        get { return description; }
        set { description = value; RaisePropertyChanged("Description"); }
    }

    public void SetCropPlanting(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropPlanting cropPlanting)
    {
        App = app;
        // Set on the backing field because CropPlantingID has no setter; it raises no change
        // notice, since the ID is not meant to change after this.
        cropPlantingID = cropPlanting.CropPlantingID;
        CropYear = cropPlanting.CropYear.ToString();
        Crop = cropPlanting.CropsAndVarietiesPlantedString();
        Description = cropPlanting.PlantingDescription;
    }
}
