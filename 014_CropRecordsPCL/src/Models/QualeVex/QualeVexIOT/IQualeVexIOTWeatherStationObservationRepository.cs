/*
 * Generic async repository for weather station observations, plus a query of observation records
 * for a serial number between two dates.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTWeatherStationObservationRepository : IAsyncRepository<IQualeVexIOTWeatherStationObservationProperties>
{
    Task<IEnumerable<WeatherObservationRecord>> GetByDateAsync(int serialNumber, DateTime startDate, DateTime endDate);
}
