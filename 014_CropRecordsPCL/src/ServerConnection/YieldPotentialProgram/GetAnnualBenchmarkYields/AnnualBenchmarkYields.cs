/*
 * Request and result DTOs for annual benchmark yields, built with primary constructors. The
 * request carries a region and a list of crop years; the result carries a list of yields and its
 * own Success flag.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.AnnualBenchmarkYield;

namespace CropRecordsPCL.ServerConnection.YieldPotentialProgram.GetAnnualBenchmarkYields;

public class AnnualBenchmarkYieldGetRequestDto(
    string region,
    List<int> cropYears)
{
    public string Region { get; set; } = region;
    public List<int> CropYears { get; set; } = cropYears;
}

public class AnnualBenchmarkYieldGetResultDto(List<AnnualBenchmarkYieldDto> annualBenchmarkYields, bool succes)
{
    public bool Success { get; set; } = succes;
    public List<AnnualBenchmarkYieldDto> AnnualBenchmarkYields { get; set; } = annualBenchmarkYields;
}
