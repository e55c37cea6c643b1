/*
 * One benchmark yield within a set, for a crop, variety and crop group, with its yield unit and
 * value.
 */
using System;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;

public interface IBenchmarkYieldProperties
{
    Guid BenchmarkYieldId { get; set; }
    Guid BenchmarkYieldSetId { get; set; }
    Guid CropId { get; set; }
    Guid CropVarietyId { get; set; }
    string CropGroup { get; set; }
    string YieldUnit { get; set; }
    double BenchmarkYieldValue { get; set; }
}
