/*
 * Generic async repository for benchmark yields, with queries driven by parameter dictionaries. It
 * reads and saves zone data by benchmark yield id, and does a full fetch by set, optional crop,
 * optional variety and crop group.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;

public interface IBenchmarkYieldRepository : IAsyncRepository<IBenchmarkYieldProperties>
{
    /// <summary>
    /// Parameters arrive as a string-to-object dictionary, so their names and value types are not
    /// checked at compile time.
    /// </summary>
    Task<IEnumerable<IBenchmarkYieldProperties>> GetManyAsync(Dictionary<string, object> parameters);

    Task<IBenchmarkYieldProperties> GetAsync(Dictionary<string, object> parameters);
    Task<IEnumerable<IBenchmarkYieldZoneProperties>> GetBenchmarkYieldZoneDataAsync(Guid benchmarkYieldId);

    Task<BenchmarkYieldData> GetFullAsync(Guid benchmarkYieldSetId,
        Guid? cropId,
        Guid? cropVarietyId,
        string cropGroup);

    Task<IEnumerable<IBenchmarkYieldZoneProperties>> SaveBenchmarkYieldZoneDataAsync(
        Guid benchmarkYieldId,
        List<IBenchmarkYieldZoneProperties> zoneData);
}
