namespace CropRecordsPCL.Models
{
    /// <summary>
    /// An observation of a variable-rate zone report.
    /// </summary>
    public interface IVRZoneReportObservation
    {
    }
}
