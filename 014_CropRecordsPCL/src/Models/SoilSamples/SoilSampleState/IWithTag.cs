/*
 * Adds a read-only Tag string to any implementing type.
 */
namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState
{
    public interface IWithTag
    {
        string Tag { get; }
    }
}
