using System.Collections.Concurrent;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

/// <summary>
/// Registered as a singleton; the bag and options are local, so concurrent calls do not share
/// state.
/// </summary>
[SRDISingletonAsInterfaces]
public class AlnetoFarmDataLoader : IAlnetoFarmDataLoader
{
    private readonly IFarmRepository _farmRepository;
    private readonly IAlnetoFieldDataLoader _alnetoFieldDataLoader;

    /*
     * Dependency injection - Constructor injection pattern
     */
    public AlnetoFarmDataLoader(IFarmRepository farmRepository, IAlnetoFieldDataLoader alnetoFieldDataLoader)
    {
        _farmRepository = farmRepository;
        _alnetoFieldDataLoader = alnetoFieldDataLoader;
    }

    public async Task<List<AlnetoDataRow>> LoadAlnetoDataForFarm(ICompany grower, IFarm farm,
        Helper.DateRange dateRange)
    {
        // Get the fields for the farm
        var fields = _farmRepository.FieldsPlanted(farm, false);
        
        // Use a thread-safe collection to store results
        var results = new ConcurrentBag<List<AlnetoDataRow>>();

        // Limit degree of parallelism to avoid 50,000+ cores required exception
        var parallelOptions = new ParallelOptions { MaxDegreeOfParallelism = 5 };

        // if a planting date for a field is not present, don't send the data down
        await Parallel.ForEachAsync(fields, parallelOptions, async (field, ct) =>
        {
            // Load AlnetoDataRow objects for each field
            var fieldData = await _alnetoFieldDataLoader.LoadAlnetoDataForField(grower, farm, field, dateRange);
            
            // Add results to bag
            results.Add(fieldData);
        });

        // Flatten into existing List<AlnetoDataRow>
        return results.SelectMany(fieldData => fieldData).ToList();
    }
}
