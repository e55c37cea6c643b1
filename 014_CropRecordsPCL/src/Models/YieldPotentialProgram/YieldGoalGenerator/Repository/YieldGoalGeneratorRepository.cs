/*
 * Generates yield targets for one field and crop group from repository data instead of the server
 * connection. It loads the full benchmark for the set and crop group and confirms that the field
 * belongs to the farm. It then loads the annual benchmarks and the farm's plantings for the set's
 * date range, keeps that field's plantings of the crop group, fetches their zone yields in one
 * batch, and hands the entries to the injected calculator. It returns null when the benchmark is
 * missing or the field is not on the farm.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.AnnualBenchmarkYield;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Generator.Calculator;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.YieldGoalGenerator;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Repository;

public class YieldGoalGeneratorRepository : IYieldGoalGeneratorRepository
{
    private IFieldAsyncRepository fieldAsyncRepository;
    private ICropPlantingAsyncRepository cropPlantingAsyncRepository;
    private IBenchmarkYieldRepository benchmarkYieldRepository;
    private IAnnualBenchmarkYieldRespository annualBenchmarkYieldRespository;
    private IYieldGeneratorCalulator yieldCalculator;

    public YieldGoalGeneratorRepository(
        IFieldAsyncRepository fieldRepo,
        ICropPlantingAsyncRepository cropPlantingRepo,
        IBenchmarkYieldRepository benchmarkRepo,
        IAnnualBenchmarkYieldRespository annualBenchmarkRepo,
        IYieldGeneratorCalulator calculator
    )
    {
        fieldAsyncRepository = fieldRepo;
        cropPlantingAsyncRepository = cropPlantingRepo;
        benchmarkYieldRepository = benchmarkRepo;
        annualBenchmarkYieldRespository = annualBenchmarkRepo;
        yieldCalculator = calculator;
    }

    public async Task<YieldGeneratorResult> Generate(
        IBenchmarkYieldSetProperties benchmarkSet,
        Guid farmId,
        Guid fieldId,
        string cropGroup,
        CancellationToken? cancellationToken = null
    )
    {
        var benchmark = await benchmarkYieldRepository.GetFullAsync(
            benchmarkSet.BenchmarkYieldSetId,
            Guid.Empty,
            Guid.Empty,
            cropGroup
        );
        // Null, not an error result, signals both early exits, so callers must check for it.
        if (benchmark == null)
        {
            return null;
        }
        if (!await fieldAsyncRepository.BelongsToFarmAsync(fieldId, farmId, cancellationToken))
        {
            return null;
        }
        var from = benchmarkSet.DateTimeFrom();
        var to = benchmarkSet.DateTimeTo();
        var dateRange = new DateRange(from, to);
        // Years run from the start year for the year difference, with a minimum of one: 2020 to
        // 2022 requests 2020 and 2021, and a single-year set requests that year.
        var count = Math.Max(to.Year - from.Year, 1);
        var years = Enumerable.Range(from.Year, count).Select(year => year).ToList();

        var annualBenchmarks = await annualBenchmarkYieldRespository.GetAnnualBenchmarkYields(
            benchmarkSet.Region,
            years
        );

        var plantings = await cropPlantingAsyncRepository.ForFarm(farmId, dateRange, false, cancellationToken);

        var targetPlantings = plantings
            .Where(p => p.Planting.FieldID == fieldId)
            .Where(p => p.CropGroup() == cropGroup)
            .ToList();

        var ids = targetPlantings.Select(x => x.Planting.CropPlantingID).ToHashSet();

        // One call loads zone yields for all target plantings; each entry then looks up its own by
        // planting id.
        var zoneYields = await cropPlantingAsyncRepository.ZoneYields(ids, cancellationToken);

        var entries = targetPlantings.Select(t => new YieldTargetCalculationEntry
        {
            Planting = t.Planting,
            CropGroup = cropGroup,
            AnnualBenchmarkYield = annualBenchmarks.FirstOrDefault(b =>
                b.CropGroup == cropGroup
                && (b.Year == t.Planting.StartDate.Year || b.Year == t.Planting.CropYear)
            ),
            ZoneYields = zoneYields[t.Planting.CropPlantingID],
        });
        // Entries stay lazy until the calculation's constructor reads them.
        return yieldCalculator.Calculate(benchmarkSet.PredictionMultiplier, benchmark, entries).Result;
    }
}
