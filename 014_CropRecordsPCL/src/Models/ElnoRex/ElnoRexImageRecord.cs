/*
 * Holds the data for one image as a record implementing IElnoRexImage, so two instances compare
 * equal only when every property matches. All properties are init-only except the ID.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public record ElnoRexImageRecord : IElnoRexImage
{
    /// <summary>
    /// This is the only property with a public setter, so the ID can be assigned after
    /// construction; changing it also changes equality and the hash code.
    /// </summary>
    public Guid ElnoRexImageId { get; set; }
    public string ElnoRexName { get; init; }
    public long SystemTimeTicks { get; init; }
    public string PointLatLon { get; init; }
    public string ImagePath { get; init; }
    public Guid FarmId { get; init; }
    public Guid FieldId { get; init; }
    public Guid CropPlantingId { get; init; }
    public string SwatZone { get; init; }
    public string Crop { get; init; }
    public string CropGroup { get; init; }
    public string BucketName { get; init; }
    public bool JunkImage { get; init; }
    public int FileSize { get; init; }
    public long LocalTimeTicks { get; init; }
    public int ImageSpacing { get; init; }
    public int ImageWidth { get; init; }
    public int ImageHeight { get; init; }
    public double GpsAccuracy { get; init; }
    /// <summary>
    /// Position is also held as the PointLatLon string, and the record does nothing to keep the two
    /// in agreement.
    /// </summary>
    public double Latitude { get; init; }
    public double Longitude { get; init; }
    public double LatitudeUtm { get; init; }
    public double LongitudeUtm { get; init; }
}
