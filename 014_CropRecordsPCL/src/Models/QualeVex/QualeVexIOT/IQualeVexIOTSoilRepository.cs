/*
 * Reads a device's soil data given its install date, either over optional start and end dates or
 * as the latest data as of one date. It also writes filtered moisture values back for a batch and
 * returns a success bool.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTSoilRepository
{
    Task<IEnumerable<QualeVexIOTSoilDto>> GetSoilDataAsync(string qualeVexIotDeviceId, DateOnly installDate,
        DateTime? startDate,
        DateTime? endDate, CancellationToken? ct = null);

    Task<IEnumerable<QualeVexIOTSoilDto>> GetLatestSoilDataAsync(string qualeVexIotDeviceId, DateOnly installDate,
        DateTime date, CancellationToken? ct = null);

    Task<bool> UpdateSoilMoistureFilteredValuesAsync(List<QualeVexIOTSoilDto> items, CancellationToken? ct = null);
}
