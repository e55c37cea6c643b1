/*
 * Bundles the parameters of a yield target request: a benchmark yield set, a crop group, and
 * optional crop and variety ids, which may be null. All four stay settable after construction.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.YieldGoalGenerator;

public class YieldTargetRequest
{
    public YieldTargetRequest(
        IBenchmarkYieldSetProperties benchmarkYieldSet,
        Guid? cropId,
        Guid? varietyId,
        string cropGroup
    )
    {
        BenchmarkYieldSet = benchmarkYieldSet;
        CropId = cropId;
        CropGroup = cropGroup;
        VarietyId = varietyId;
    }

    public IBenchmarkYieldSetProperties BenchmarkYieldSet { get; set; }

    public Guid? CropId { get; set; }

    public string CropGroup { get; set; }

    public Guid? VarietyId { get; set; }
}
