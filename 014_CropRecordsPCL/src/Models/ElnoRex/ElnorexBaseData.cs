/*
 * Maps each Guid key to its list of image-processing results.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.Models.ElnoRex;

public class ElnorexBaseData
{
    public Dictionary<Guid, List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1>> ElnoRexResult { get; set; } = null!;
}
