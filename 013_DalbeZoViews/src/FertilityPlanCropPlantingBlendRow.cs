/*
 * Holds one fertility plan blend line as plain settable properties. Rate and OriginalRate start at
 * "0", the other strings start empty, and every ID starts as Guid.Empty.
 */
using System;

namespace DalbeZo.Views;

public class FertilityPlanCropPlantingBlendRow
{
    public Guid FertilityPlanCropPlantingBlendID { get; set; } = Guid.Empty;
    public Guid FertilityPlanCropPlantingID { get; set; } = Guid.Empty;
    public string FertilityPlanName { get; set; } = "";
    public string Blend { get; set; } = "";
    public string Rate { get; set; } = "0";
    public string OriginalRate { get; set; } = "0";
    public string RateUnit { get; set; } = "";
    public Guid BlendID { get; set; } = Guid.Empty;
    public Guid FertilizerID { get; set; } = Guid.Empty;
    public string ApplicationPeriod { get; set; } = "";
}
