/*
 * Holds one crop variety's seed rate and total required amount, keyed by several Guid identifiers,
 * with no logic of its own.
 */
using System;

namespace DalbeZo.Views;

internal class FieldOperationSeedRateRow
{
    public string Crop { get; set; }
    public Guid FieldOperationSeedRateID { get; set; }
    public Guid CropPlantingVarietyID { get; set; }
    public Guid CropVarietyID { get; set; }
    public string CropVarietyName { get; set; }
    /// <summary>
    /// The number carries no unit itself; RateUnit holds it, and nothing here checks that the two
    /// agree.
    /// </summary>
    public double Rate { get; set; }
    public string RateUnit { get; set; }
    public double TotalRequired { get; set; }
    public string TotalRequiredUnit { get; set; }
    public Guid FieldWorkOrderSeedRateID { get; set; }
}
