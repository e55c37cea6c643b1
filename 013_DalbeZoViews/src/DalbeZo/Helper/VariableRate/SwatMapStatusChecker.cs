namespace DalbeZo.Helper.VariableRate;

using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Checks if a field has been SWAT Mapped by looking for completed SWAT Maps Jobs,
/// made SWAT Maps field operations, and annual SWAT acre stats on the server.
/// </summary>
[SRDISingletonAsInterfaces]
public class SwatMapStatusChecker : ISwatMapStatusChecker
{
    private IFieldAsyncRepository _fieldRepository;
    private MELLAREXServerConnection _serverConnection;
    private readonly ConcurrentDictionary<Guid, List<Guid>> _cachedFieldIdsByFarm;
    /// <summary>
    /// A single semaphore covers all farms, so concurrent misses for different farms also wait for
    /// one another.
    /// </summary>
    private readonly SemaphoreSlim _semaphore;

    public SwatMapStatusChecker(IFieldAsyncRepository fieldRepo,
        MELLAREXServerConnection serverConnection)
    {
        this._fieldRepository = fieldRepo;
        this._serverConnection = serverConnection;
        this._cachedFieldIdsByFarm = new();
        this._semaphore = new(1, 1);
    }

    /// <summary>
    /// The two local repository checks run before the server lookup.
    /// </summary>
    public async Task<bool> HasFieldBeenSwatMapped(Guid fieldId, Guid companyId, Guid farmId)
    {
        // Check 1: Completed SWAT Maps Jobs (from job queue)
        if (await this._fieldRepository.HasCompletedSwatMapsJobAsync(fieldId, companyId, CancellationToken.None))
            return true;

        // Check 2: Made SWAT Maps operations (field operations)
        if (await this._fieldRepository.HasMadeSwatMapsOperationAsync(fieldId, CancellationToken.None))
            return true;

        // Check 3: Field has annual SWAT acre stats on server
        var farmFieldIds = await GetFieldIdsWithAnnualAcres(farmId);
        return farmFieldIds.Contains(fieldId);
    }

    /// <summary>
    /// Gets field IDs with annual SWAT acre stats for a farm, with caching.
    /// First call per farm makes RPC; subsequent calls return cached data.
    /// </summary>
    private async Task<List<Guid>> GetFieldIdsWithAnnualAcres(Guid farmId)
    {
        // Fast path: check cache without locking
        if (this._cachedFieldIdsByFarm.TryGetValue(farmId, out var cached))
            return cached;

        // Slow path: acquire lock and check again to prevent thundering herd
        await this._semaphore.WaitAsync();
        try
        {
            // Double-check after acquiring lock (another thread may have cached it)
            if (this._cachedFieldIdsByFarm.TryGetValue(farmId, out cached))
                return cached;

            // Make the RPC call
            var result = await GetFieldIdsWithAnnualAcresRequest.GetFieldIdsWithAnnualAcres(this._serverConnection, farmId);
            // A null response is cached as an empty list, so that farm is not requested again for
            // the life of this singleton.
            var fieldIds = result?.FieldIds ?? [];

            // Cache the result for future calls
            this._cachedFieldIdsByFarm[farmId] = fieldIds;

            return fieldIds;
        }
        finally
        {
            this._semaphore.Release();
        }
    }
}
