/*
 * Copies a surface re-estimation request's weather station serial number, request and completion
 * dates and processed flag from source onto target.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public static class QualeVexIOTSurfaceReestimationRequestPropertiesExtensions
{
    public static void FromDto(this IQualeVexIOTSurfaceReestimationRequestProperties target,
        IQualeVexIOTSurfaceReestimationRequestProperties source, bool includeId = false)
    {
        target.QualeVexIOTWeatherStationSerialNumber = source.QualeVexIOTWeatherStationSerialNumber;
        target.RequestDate = source.RequestDate;
        target.CompletedDate = source.CompletedDate;
        target.Processed = source.Processed;

        // The request id is copied only when includeId is true, so updating an existing row keeps
        // its key.
        if (includeId)
        {
            target.QualeVexIOTSurfaceReestimationRequestId = source.QualeVexIOTSurfaceReestimationRequestId;
        }
    }
}
