/*
 * One entry in the crop variety drop-down: either a real variety with ids, description and display
 * label, or a placeholder asking the user to type at least three characters, which selection
 * ignores.
 */
using System;

namespace DalbeZo.Views.CropsWPF.CropVarietyDropdown;

public class CropVarietyDropdownItem
{
    public Guid CropId { get; set; }
    public Guid CropVarietyId { get; set; }
    public string Description { get; set; }
    public string Label { get; set; }
    public bool IsPlacerHolder { get; }

    public CropVarietyDropdownItem(Guid cropVarietyId, Guid cropId, string description, string cropVarietyName)
    {
        CropId = cropId;
        CropVarietyId = cropVarietyId;
        Description = description;
        Label = cropVarietyName;
        IsPlacerHolder = false;
    }

    private CropVarietyDropdownItem()
    {
        Label = "No crop varieties found (type at least three characters)";
        IsPlacerHolder = true;
    }

    /// <summary>
    /// Each read creates a new placeholder instance.
    /// </summary>
    public static CropVarietyDropdownItem PlaceHolder => new();
}
