/*
 * Generic async repository for benchmark yield zones, plus a lookup by benchmark yield id and a
 * batch create that returns zone records.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;

public interface IBenchmarkYieldZoneRepository : IAsyncRepository<IBenchmarkYieldZoneProperties>
{
    Task<IEnumerable<IBenchmarkYieldZoneProperties>> GetByBenchmarkYieldIdAsync(Guid benchmarkYieldId);
    Task<IEnumerable<IBenchmarkYieldZoneProperties>> CreateManyAsync(List<IBenchmarkYieldZoneProperties> benchmarkYieldZones);
}
