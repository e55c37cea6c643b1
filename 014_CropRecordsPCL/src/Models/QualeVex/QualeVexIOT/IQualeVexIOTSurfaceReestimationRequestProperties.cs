/*
 * One re-estimation request for a weather station serial, with its request and completion dates
 * held as longs and a Processed flag.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTSurfaceReestimationRequestProperties
{
    Guid QualeVexIOTSurfaceReestimationRequestId { get; set; }
    int QualeVexIOTWeatherStationSerialNumber { get; set; }
    long RequestDate { get; set; }
    long CompletedDate { get; set; }
    bool Processed { get; set; }
}
