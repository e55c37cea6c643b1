/*
 * Extends the generic async repository for soil samples with inbound and received lists filtered
 * by a search string, the next batch, and samples by date range, by batch ID or marked for redo.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Helper;


namespace CropRecordsPCL.Models.SoilSamples;

public interface ISoilSampleAsyncRepository : IAsyncRepository<ISoilSampleProperties>
{
    /// <summary>
    /// The search queries cap results at 500 by default.
    /// </summary>
    Task<IEnumerable<ISoilSampleProperties>> GetTelveVexsInboundSamples(string search, int limit = 500,
        CancellationToken? token = null);
    
    Task<IEnumerable<ISoilSampleProperties>> GetTelveVexsReceivedSamples(string search, int limit = 500,
        CancellationToken? token = null);

    /// <summary>
    /// The next-batch query defaults to 750 rows and takes an optional array of package groups that
    /// is null by default.
    /// </summary>
    Task<IEnumerable<ISoilSampleProperties>> GetNextTelveVexsBatch(int limit = 750, string[] packageGroup = null,
        CancellationToken? token = null); 
    
    /// <summary>
    /// companyId is optional here; GetSamplesByDate below takes no company at all.
    /// </summary>
    Task<IEnumerable<ISoilSampleProperties>> GetTelveVexSamplesByDate(DateRange range, Guid? companyId = null,
        CancellationToken? token = null);
    Task<IEnumerable<ISoilSampleProperties>> GetSamplesByDate(DateRange range,
        CancellationToken? token = null);
    
    Task<IEnumerable<ISoilSampleProperties>> GetTelveVexSamplesByBatch(
        string batchId,
        CancellationToken? token = null);
    
    Task<IEnumerable<ISoilSampleProperties>> GetTelveVexRedoSamples(
        CancellationToken? token = null);
}
