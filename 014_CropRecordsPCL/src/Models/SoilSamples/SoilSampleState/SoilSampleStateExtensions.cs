/*
 * Builds a status history entry from any sample state, using the state's name, the ID of the user
 * who changed it, and the current local time.
 */
using CropRecordsPCL.Models.SoilSamples.SoilSampleState;

namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState;

public static class SoilSampleStateExtensions
{
    public static StatusHistoryEntry ToStatusHistory(this ISoilSampleState source)
    {
        var historyEntry = new StatusHistoryEntry
        {
            Status = source.Name,
            Date = DateTime.Now,
            UserID = source.StateChangerUserId
        };

        return historyEntry;
    }
}
