/*
 * Pairs one stored crop planting variety with a variety dropdown view model seeded from its
 * current crop variety. The dropdown receives UpdateVariety as its callback. When called, it
 * copies the dropdown's selection onto the record, or sets Guid.Empty and an empty name when
 * nothing is selected, and saves the record either way.
 */
using DalbeZo.Views.CropsWPF.CropVarietyDropdown;

namespace DalbeZo.Views.CropsWPF.CropPlantingControl;

public class CropPlantingVarietyItem
{
    /// <summary>
    /// Private, so the record is changed only through UpdateVariety.
    /// </summary>
    CropRecordsClientDB.CropPlantingVariety CropPlantingVariety { get; set; }
    public CropVarietyDropdownViewModel CropVarietyDropdown { get; set; }
    public CropPlantingVarietyItem(CropRecordsClientDB.CropPlantingVariety cropPlantingVariety, CropVarietyDropdownCache cache)
    {
        var cropVariety = cropPlantingVariety.ICropVariety;
        var dropDownItem = new CropVarietyDropdownItem(cropVariety.CropVarietyID, cropVariety.CropID, cropVariety.Description, cropVariety.CropAndVarietyString2);
        CropPlantingVariety = cropPlantingVariety;
        CropVarietyDropdown = new CropVarietyDropdownViewModel(cache, UpdateVariety, dropDownItem);
    }

    private void UpdateVariety()
    {
        var cropVarietyItem = CropVarietyDropdown.Selected;
        if (cropVarietyItem == null)
        {
            CropPlantingVariety.CropVarietyID = Guid.Empty;
            CropPlantingVariety.CropVarietyName = string.Empty;
        }
        else
        {
            CropPlantingVariety.CropVarietyID = cropVarietyItem.CropVarietyId;
            CropPlantingVariety.CropVarietyName = cropVarietyItem.Description;
        }

        CropPlantingVariety.Save();
    }
}
