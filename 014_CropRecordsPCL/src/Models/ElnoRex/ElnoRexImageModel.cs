/*
 * Carries one image record behind IElnoRexImage. It holds the image's identity and its capture
 * time, both as raw text and as ticks, and its location, both as a lat/lon string and as separate
 * latitude, longitude and UTM values. It also names the farm, field and crop planting the image
 * belongs to, its storage bucket and path, its size and spacing, and its processing flags. Every
 * property is settable and holds only data, and Color starts as white.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public class ElnoRexImageModel: IElnoRexImage
{
    public Guid ElnoRexImageId { get; set; }
    public string? ElnoRexName { get; set; }
    public string? SystemTimeRaw { get; set; }
    public long SystemTimeTicks  { get; set; }
    public string? PointLatLon { get; set; }
    public double GpsAccuracy { get; set; }
    public string? ImagePath { get; set; }
    public Guid FarmId { get; set; }
    public Guid FieldId { get; set; }
    public Guid CropPlantingId { get; set; }
    public string? SwatZone { get; set; }
    public string? Crop { get; set; }
    public string? CropGroup { get; set; }
    public string? BucketName { get; set; }
    public string? ExtraJson { get; set; }
    public bool HighResolution { get; set; }
    public bool NewRequest { get; set; }
    public bool NoModels { get; set; }
    public bool JunkImage { get; set; }
    public int FileSize { get; set; }
    public long LocalTimeTicks { get; set; }
    public int ImageSpacing { get; set; }
    public int ImageWidth { get; set; }
    public int ImageHeight { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public SkiaSharp.SKColor Color { get; set; } = SkiaSharp.SKColors.White;
    public double LatitudeUtm { get; set; }
    public double LongitudeUtm { get; set; }
    public float Height { get; set; }
}
