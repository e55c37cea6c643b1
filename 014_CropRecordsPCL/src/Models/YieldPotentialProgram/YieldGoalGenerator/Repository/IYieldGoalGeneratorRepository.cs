/*
 * Generates a yield result for one farm, field and crop group from a benchmark yield set. It takes
 * an optional cancellation token that may be null.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.YieldGoalGenerator;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Repository;

public interface IYieldGoalGeneratorRepository
{
    Task<YieldGeneratorResult> Generate(
        IBenchmarkYieldSetProperties benchmarkSet,
        Guid farmId,
        Guid fieldId,
        string cropGroup,
        CancellationToken? cancellationToken = null);
}
