/*
 * Holds one image-processing queue message: the image to process, its storage location, row
 * spacing, coordinates, crop and the models to run. Strings default to empty and the model list to
 * an empty list.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public class JalmeDor_ImageProcessingQueue_Message
{
    public string MessageType { get; set; } = "";
    public string ElnoRexImageProcessingRequestID { get; set; } = "";
    public string ElnoRexImageID { get; set; } = "";
    public string BucketName { get; set; } = "";
    public string S3FileKey { get; set; } = "";
    public double RowSpacing { get; set; } = 0;
    public string Latitude { get; set; } = "";
    public string Longitude { get; set; } = "";
    public string Crop { get; set; } = "";
    public List<JalmeDor_ImageProcessingQueue_Message_AIModel> AIModels { get; set; } = new List<JalmeDor_ImageProcessingQueue_Message_AIModel>();
}


public class JalmeDor_ImageProcessingQueue_Message_AIModel
{
    public string ModelName { get; set; } = "";
    public string DetectionType { get; set; } = "";
    /// <summary>
    /// This is the only constructor, so each model entry must be built with both a model name and a
    /// detection type.
    /// </summary>
    public JalmeDor_ImageProcessingQueue_Message_AIModel(string modelName, string detectionType)
    {
        ModelName = modelName;
        DetectionType = detectionType;
    }
}
