/*
 * Fetches rainfall analytics for the last rainfall event of a system serial, as of a point in time
 * given in ticks.
 */
using System.Threading.Tasks;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTRainfallAnalytics;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTRainfallAnalytics;

public interface IQualeVexIOTRainfallAnalyticsRepository
{
    Task<QualeVexIOTRainfallAnalyticsDto> GetLastRainfallEventAsync(int systemSerialNumber, long asOfTicks);
}
