/*
 * Fetches one export data bundle for a serial number between a start and an end date; the
 * cancellation token is optional and may be null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTExportRepository
{
    Task<QualeVexIOTExportData> GetAsync(int serial,
        DateTime startDate,
        DateTime endDate,
        CancellationToken? cancellationToken = null);
}
