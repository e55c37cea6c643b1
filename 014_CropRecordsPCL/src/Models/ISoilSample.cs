/*
 * Soil sample data plus a read-only ExistsInDatabase flag.
 */
using CropRecordsPCL.Models.SoilSamples;

namespace CropRecordsPCL.Models
{
    public interface ISoilSample : ISoilSampleProperties
    {
        bool ExistsInDatabase { get; }
    }
}
