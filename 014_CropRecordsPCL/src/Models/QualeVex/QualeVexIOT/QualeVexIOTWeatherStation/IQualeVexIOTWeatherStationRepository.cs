/*
 * Stores weather stations keyed by integer serial number: save, delete by serial, fetch one or
 * all, and read overview rows. Save and delete return a bool, and every method takes a
 * cancellation token that defaults to none.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

public interface IQualeVexIOTWeatherStationRepository
{
    Task<bool> SaveAsync(IQualeVexIOTWeatherStationProperties properties,  CancellationToken cancellationToken = default);
    Task<bool> DeleteAsync(int serialNumber,  CancellationToken cancellationToken = default);
    Task<IQualeVexIOTWeatherStationProperties> GetByIdAsync(int serialNumber, CancellationToken cancellationToken = default);
    Task<IEnumerable<IQualeVexIOTWeatherStationProperties>> GetAllAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// Returns system, farm and field rows for a latitude, a longitude and an integer distance;
    /// this signature does not fix the unit of distance.
    /// </summary>
    Task<IEnumerable<SystemFarmFieldRowDto>> GetLocationInfoAsync(double latitude,double longitude, int distance,  
        CancellationToken cancellationToken = default);
    Task<IEnumerable<QualeVexIOTWeatherStationOverviewDto>> GetWeatherStationOverviewsAsync(CancellationToken cancellationToken = default);
}
