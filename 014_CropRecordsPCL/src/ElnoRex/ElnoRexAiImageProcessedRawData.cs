/*
 * Pure data holders. ElnoRexRawData pairs an image id and a measure with string fields; the
 * dictionary groups arrays of these lists by string key.
 */
namespace CropRecordsPCL.ElnoRex;

public class ElnoRexAiImageProcessedRawData : Dictionary<string, List<ElnoRexRawData>[]>
{
}

public class ElnoRexRawData
{
    public Guid ImageId { get; set; } = Guid.Empty;
    public double Measure { get; set; }
    public string DetectionType { get; set; }
    public string ModelType { get; set; }
    public string BucketName { get; set; } = string.Empty;
    public string ImagePath { get; set; } = string.Empty;
}
