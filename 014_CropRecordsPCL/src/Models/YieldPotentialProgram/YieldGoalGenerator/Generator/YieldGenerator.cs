/*
 * Produces yield targets for a planting's field by fetching benchmark data over the server
 * connection and handing it to YieldGeneratorCalculation. GetYieldTargets checks its inputs, loads
 * the benchmark yield for the planting's crop group, then loads the annual benchmark yields for
 * the set's region and years, and passes both to GenerateYieldTargets. Each failure is reported
 * through ErrorMessage on the result rather than thrown. GenerateYieldTargets can also be called
 * directly with data already at hand.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.AnnualBenchmarkYield;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Generator.Calculator;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.YieldGoalGenerator;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.YieldPotentialProgram.GetAnnualBenchmarkYields;
using CropRecordsPCL.ServerConnection.YieldPotentialProgram.GetBenchmarkYield;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Generator;

public class YieldGenerator
{
    private readonly CropRecordsPCL.ServerConnection.MELLAREXServerConnection _serverConnection;

    public YieldGenerator(CropRecordsPCL.ServerConnection.MELLAREXServerConnection srServerConnection)
    {
        _serverConnection = srServerConnection;
    }

    public async Task<YieldGeneratorResult> GetYieldTargets(
        IBenchmarkYieldSetProperties benchmarkYieldSet,
        ICropPlanting cropPlanting
    )
    {
        // Each check returns early with its own message, in this order: set, planting, field, crop
        // group; later steps rely on all four.
        if (benchmarkYieldSet == null)
        {
            return new YieldGeneratorResult { ErrorMessage = "Benchmark Yield Set cannot be null" };
        }
        if (cropPlanting == null)
        {
            return new YieldGeneratorResult { ErrorMessage = "Crop Planting cannot be null" };
        }

        var field = cropPlanting.IField;

        if (field == null)
        {
            return new YieldGeneratorResult { ErrorMessage = "Field cannot be null" };
        }

        var cropGroup = cropPlanting.CropGroup();

        if (string.IsNullOrWhiteSpace(cropGroup))
        {
            return new YieldGeneratorResult { ErrorMessage = "Crop Group cannot be null or empty" };
        }

        // The benchmark yield is fetched for the set, the planting and its crop group; a failed
        // request stops here, before the annual yields are requested.
        var benchmarkYieldDataResult = await YppGetBenchmarkYieldRequest.YppGetBenchmarkYield(
            _serverConnection,
            benchmarkYieldSet.BenchmarkYieldSetId,
            cropPlanting.CropPlantingID,
            Guid.Empty,
            cropGroup
        );

        if (!benchmarkYieldDataResult.Success)
        {
            return new YieldGeneratorResult
            {
                ErrorMessage = $"Unable to retrieve Benchmark Yield Data for Crop Group {cropGroup}",
            };
        }

        var annualBenchmarkYieldDataResult =
            await YppGetAnnualBenchmarkYield.YppGetAnnualBenchmarkYields(
                _serverConnection,
                benchmarkYieldSet.Region,
                GetCropYears(benchmarkYieldSet)
            );

        if (!annualBenchmarkYieldDataResult.Success)
        {
            return new YieldGeneratorResult
            {
                ErrorMessage = "Failed to retrieve Annual Benchmark Yield Data",
            };
        }

        return GenerateYieldTargets(
            benchmarkYieldSet,
            benchmarkYieldDataResult.BenchmarkYield,
            annualBenchmarkYieldDataResult.AnnualBenchmarkYields,
            field
        );
    }

    public YieldGeneratorResult GenerateYieldTargets(
        IBenchmarkYieldSetProperties benchmarkYieldSet,
        BenchmarkYieldData benchmarkYieldData,
        List<AnnualBenchmarkYieldDto> annualBenchmarkYields,
        IField field
    )
    {
        // Every planting on the field whose CropYear lies in the set's year range becomes an
        // entry, with no crop-group filter at this point; each entry gets the first annual
        // benchmark of its own crop group whose year equals its CropYear or its start year.
        var cropPlantings = field.ICropPlantings();

        var dateFrom = benchmarkYieldSet.DateTimeFrom();
        var dateTo = benchmarkYieldSet.DateTimeTo();
        // The query is deferred: CropGroup() and ICropPlantingZoneYields() run only when the
        // calculation's constructor enumerates it.
        var entries = cropPlantings
            .Where(x => x.CropYear >= dateFrom.Year && x.CropYear <= dateTo.Year)
            .Select(x =>
            {
                var cropGroup = x.CropGroup();
                return new YieldTargetCalculationEntry
                {
                    Planting = x,
                    CropGroup = cropGroup,
                    AnnualBenchmarkYield = annualBenchmarkYields.FirstOrDefault(y =>
                        y.CropGroup == cropGroup && (y.Year == x.CropYear || y.Year == x.StartDate.Year)
                    ),
                    ZoneYields = x.ICropPlantingZoneYields(),
                };
            });

        var calculation = new YieldGeneratorCalculation(
            benchmarkYieldSet.PredictionMultiplier,
            benchmarkYieldData,
            entries
        );

        return calculation.Result;
    }

    private List<int> GetCropYears(IBenchmarkYieldSetProperties benchmarkYieldSet)
    {
        // The DateTime(long) constructor reads DateFrom and DateTo as ticks; the range is
        // inclusive, so 2020 to 2022 yields 2020, 2021 and 2022.
        var from = new DateTime(benchmarkYieldSet.DateFrom);
        var to = new DateTime(benchmarkYieldSet.DateTo);
        return Enumerable.Range(from.Year, to.Year - from.Year + 1).ToList();
    }
}
