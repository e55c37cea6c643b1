namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A variable-rate zone report.
    /// </summary>
    public interface IVRZoneReport
    {
    }
}
