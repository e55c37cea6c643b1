/*
 * Fetches annual benchmark yields for one region string across a list of crop years.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.AnnualBenchmarkYield;

public interface IAnnualBenchmarkYieldRespository
{
    Task<IEnumerable<AnnualBenchmarkYieldDto>> GetAnnualBenchmarkYields(string region, List<int> cropYears);
}
