/*
 * Adds a read-only Reason string to any implementing type.
 */
namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState
{
    public interface IWithReason
    {
        string Reason { get;  }
    }
}
