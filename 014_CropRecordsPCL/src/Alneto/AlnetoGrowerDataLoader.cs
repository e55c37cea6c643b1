using System.Collections.Concurrent;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

/// <summary>
/// Registered as a singleton; results live in locals, so calls do not share state.
/// </summary>
[SRDISingletonAsInterfaces]
public class AlnetoGrowerDataLoader : IAlnetoGrowerDataLoader
{
    ICompanyAsyncRepository _companyAsyncRepository;
    IAlnetoFarmDataLoader _farmDataLoader;

    /*  
     * Dependency injection - Constructor injection pattern
     */
    
    public AlnetoGrowerDataLoader(ICompanyAsyncRepository companyAsyncRepository, IAlnetoFarmDataLoader farmDataLoader)
    {
        _companyAsyncRepository = companyAsyncRepository;
        _farmDataLoader = farmDataLoader;
    }

    /// <summary>
    /// Provides the AlnetoData for the specified grower within the provided DateRange.
    /// </summary>
    /// <param name="grower">ICompany object representing the grower</param>
    /// <param name="dateRange">DateRange used to query applications and cropplanting data</param>
    /// <returns>AlnetoData being returned represents the data for the specified grower.</returns>
    public async Task<AlnetoData> LoadAlnetoDataForGrower(ICompany grower, Helper.DateRange dateRange)
    {
        // Create a new AlnetoData object to hold all results.
        AlnetoData retval = new AlnetoData();
        
        // Every farm of the grower is loaded; date filtering happens further down at the field
        // level.
        var farms = await _companyAsyncRepository.CompanyFarmsAsync(grower.CompanyID);
        
        // Use a thread-safe collection to store results
        var results = new ConcurrentBag<List<AlnetoDataRow>>();

        // Limit concurrency to avoid 50,000+ cores required exception
        var parallelOptions = new ParallelOptions { MaxDegreeOfParallelism = 10 };

        // Farms finish in any order, so the order of rows in the CSV is not stable between runs.
        await Parallel.ForEachAsync(farms, parallelOptions, async (farm, ct) =>
        {
            // Load AlnetoDataRow objects for each farm
            var farmData = await _farmDataLoader.LoadAlnetoDataForFarm(grower, farm, dateRange);

            // Add results to bag
            results.Add(farmData);
        });
        
        // Flatten into existing List<AlnetoDataRow>
        retval.CertesDataRows.AddRange(results.SelectMany(farmData => farmData));

        return retval;
    }
}
