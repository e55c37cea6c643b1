/*
 * Generic async repository for soil temperature readings. It adds a lookup by device id and a
 * query by system serial with a nullable start date, end date and depth. That query's nullable
 * cancellation token has no default, so callers must pass it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTSoilTemperatureRepository : IAsyncRepository<IQualeVexIOTSoilTemperatureProperties>
{
    Task<IEnumerable<IQualeVexIOTSoilTemperatureProperties>> GetByDeviceIdAsync(string qualeVexIotDeviceId);

    Task<IEnumerable<QualeVexWeatherDataSoilTemperatureDto>> GetSoilTemperatureDataAsync(int systemSerialNumber,
        DateTime? date, DateTime? endDate, double? depth,
        CancellationToken? cancellationToken);
}
