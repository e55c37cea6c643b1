using System;

namespace DalbeZo.Views;

/// <summary>
/// One seed rate of a new seed work order while it is edited in the grid, before it is saved as
/// a FieldWorkOrderSeedRate. OriginalUnit and OriginalTotal keep the unit and total first worked
/// out, so the grid's unit changes convert from them.
/// </summary>
internal class FieldWorkOrderSeedRateRow
{
    public string Crop { get; set; }
    public Guid CropPlantingVarietyID { get; set; }
    public Guid CropVarietyID { get; set; }
    public string CropVarietyName { get; set; }
    public double Rate { get; set; }
    public string RateUnit { get; set; }
    public double TotalRequired { get; set; }
    public string TotalRequiredUnit { get; set; }
    public string OriginalUnit { get; set; }
    public double OriginalTotal { get; set; }
}
