/*
 * Adds to the generic async repository a rainfall query by serial number and date range, and a
 * lookup of the last rainfall event before a date that returns DateTime?, so the result may be
 * null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTRainfallAnalogueRepository : IAsyncRepository<IQualeVexIOTRainfallAnalogueProperties>
{
    Task<IEnumerable<RainfallRecord>> GetRainfallForSystemAndDateRangeAsync(int serialNumber, DateTime startDate,
        DateTime endDate);

    Task<DateTime?> GetLastRainfallEventDateAsync(int serialNumber, DateTime beforeDate);
}
