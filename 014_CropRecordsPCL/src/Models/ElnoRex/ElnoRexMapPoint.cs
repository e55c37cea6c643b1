/*
 * Describes one processed image as a point on a map. It links the image to its farm, field and
 * crop planting, records when and where it was taken, and carries the image file's details. It
 * also holds the detection result and plant-stand figures. Most properties are init-only, so they
 * are fixed when the record is built.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Models.ElnoRex;

public record ElnoRexMapPoint
{
    /// <summary>
    /// The image id is settable, unlike most identifiers here, so it can be assigned after the
    /// record is created.
    /// </summary>
    public Guid ElnoRexImageId { get; set; }

    public string ElnoRexName { get; init; } = null!;

    public long SystemTimeTicks { get; init; }

    public string PointLatLon { get; init; } = null!;

    public string ImagePath { get; init; } = null!;

    public Guid FarmId { get; init; }

    public Guid FieldId { get; init; }

    public Guid CropPlantingId { get; init; }

    public string? SwatZone { get; init; }

    public string? Crop { get; init; }

    public string? CropGroup { get; init; }

    public string? BucketName { get; init; }

    public bool JunkImage { get; init; }

    public int FileSize { get; init; }

    public long LocalTimeTicks { get; init; }

    public int ImageSpacing { get; init; }

    public int ImageWidth { get; init; }

    public int ImageHeight { get; init; }

    public double GpsAccuracy { get; init; }

    /// <summary>
    /// The numeric coordinates, UTM values, detection and plant-stand fields are settable, so they
    /// can be filled in after construction alongside the init-only PointLatLon text.
    /// </summary>
    public double Latitude { get; set; }

    public double Longitude { get; set; }

    public double LatitudeUtm { get; set; }

    public double LongitudeUtm { get; set; }

    public string DetectionType { get; set; } = null!;

    public double DetectionTypeValue { get; set; }

    //---------- Plant Stand Properties -----------//
    public double PlantInRow { get; set; }
    public double TotalPlants { get; set; }
    public double PlantSpacing { get; set; }
    public double PlantsPerAcre { get; set; }
    public bool PlantStandDataInvalid { get; set; }
}
