/*
 * Holds an image message in which every value, even latitude, file size and dimensions, is a
 * string that starts empty; only HighResolution is typed, as a bool.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public class ElnorexImageMessage
{
    public string MessageType { get; set; } = "";
    public string UniqueID { get; set; } = "";
    public string BucketName { get; set; } = "";
    public string S3FileKey { get; set; } = "";
    public string Latitude { get; set; } = "";
    public string Longitude { get; set; } = "";
    public string GPSAccuracy { get; set; } = "";
    public string ExtraJson { get; set; } = "";
    public string FileSizeKB { get; set; } = "";
    public string LocalDateTime { get; set; } = "";
    public bool HighResolution { get; set; }
    public string ImageSpacingFt { get; set; } = "";
    public string ImageWidth { get; set; } = "";
    public string ImageLength { get; set; } = "";
}
