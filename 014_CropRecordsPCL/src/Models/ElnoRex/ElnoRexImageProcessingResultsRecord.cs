/*
 * Pairs an image id and name with its result JSON; all three start empty.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public class ElnoRexImageProcessingResultsRecord
{
    public Guid ElnoRexImageId { get; set; } = Guid.Empty;
    public string ResultJson { get; set; } = "";
    public string ElnoRexName { get; set; } = "";
}
