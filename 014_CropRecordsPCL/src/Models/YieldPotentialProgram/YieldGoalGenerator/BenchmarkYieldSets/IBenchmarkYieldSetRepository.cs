/*
 * Generic async repository for benchmark yield sets, adding one query that returns all sets and
 * one that returns the active sets.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;

public interface IBenchmarkYieldSetRepository : IAsyncRepository<IBenchmarkYieldSetProperties>
{
    Task<IEnumerable<IBenchmarkYieldSetProperties>> GetAllBenchmarkYieldSetDataAsync();
    Task<IEnumerable<IBenchmarkYieldSetProperties>> GetActiveBenchmarkYieldSetsAsync();
}
