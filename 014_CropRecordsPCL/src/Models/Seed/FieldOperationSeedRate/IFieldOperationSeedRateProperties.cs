/*
 * One seed rate within a field operation, linking the operation, a planting variety, a crop
 * variety and a work-order seed rate, with the variety name, a numeric rate and a string unit.
 */
using System;

namespace CropRecordsPCL.Models.Seed.FieldOperationSeedRate;

public interface IFieldOperationSeedRateProperties
{
    Guid CropPlantingVarietyID { get; set; }
    Guid CropVarietyID { get; set; }
    Guid FieldOperationID { get; set; }
    Guid FieldOperationSeedRateID { get; set; }
    Guid FieldWorkOrderSeedRateID { get; set; }
    string CropVarietyName { get; set; }
    double Rate { get; set; }
    string RateUnit { get; set; }
}
