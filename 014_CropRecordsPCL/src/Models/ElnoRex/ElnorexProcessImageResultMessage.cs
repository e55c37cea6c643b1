/*
 * Defines the JSON shape of an image-processing result message, read and written with
 * Newtonsoft.Json. A message names the request and the image, gives the storage location, the
 * coordinates as text, the crop and row spacing, and lists one entry per AI model run. Each model
 * entry holds its raw data rows and Base64-encoded mask and box strings. ModelOutputRawData maps
 * the model's JSON keys, which include spaces and abbreviations, onto readable property names.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Models.ElnoRex;

public class ElnorexProcessImageResultMessage
{
    public string MessageType { get; set; } = "";
    public string ElnoRexImageProcessingRequestID { get; set; } = "";

    public string ElnoRexImageID { get; set; } = "";
    public string BucketName { get; set; } = "";
    public string S3FileKey { get; set; } = "";
    public string Latitude { get; set; } = "";
    public string Longitude { get; set; } = "";
    public string Crop { get; set; } = "";
    public double RowSpacing { get; set; }
    /// <summary>
    /// When serializing, a null zone is left out of the output. When reading, a JSON null leaves
    /// the property unchanged.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string SwatZone { get; set; } = null!;
    /// <summary>
    /// A double is never null on output, so this only matters when reading. A JSON null is skipped
    /// and leaves 0 instead of failing the conversion.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public double LatitudeUtm { get; set; }
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public double LongitudeUtm { get; set; }
    /// <summary>
    /// Starts as an empty list, so a message without the array still yields a non-null list.
    /// </summary>
    public List<ElnorexProcessImageResultMessage_AIModel> AIModels { get; set; } = new();
}

public class ElnorexProcessImageResultMessage_AIModel
{
    public bool InsufficientInput { get; set; }
    public string Model { get; set; } = "";

    public List<ModelOutputRawData> RawData { get; set; } = new();

    //Line Navigation Specific
    public string BoxData { get; set; } = "";

    public string DetectionType { get; set; } = "";

    public string MaskImage { get; set; } = ""; 
    public string PercentCoverage { get; set; } = ""; 
    public string MaskImageLines { get; set; } = ""; 
    public string MaskImageBox { get; set; } = ""; 
}

public class ModelOutputRawData
{
    public string Image { get; set; } = null!;
    public double Image_Scale { get; set; }
    public double Row_Spacing { get; set; }
    public int Row_Count { get; set; }

    /// <summary>
    /// Bound to the JSON key "Rows_in_range". A null value there keeps the empty-string default.
    /// </summary>
    [JsonProperty(PropertyName = "Rows_in_range", NullValueHandling = NullValueHandling.Ignore)]
    public string Flag { get; set; } = "";

    /// <summary>
    /// The JSON key contains a space, so the name must be mapped explicitly.
    /// </summary>
    [JsonProperty(PropertyName = "Total plants")]
    public double TotalPlants { get; set; }

    [JsonProperty(PropertyName = "Row_Plant_Counts")]
    public List<double> RowPlantCounts { get; set; } = null!;

    [JsonProperty(PropertyName = "Row_Lengths")]
    public List<double> RowLengths { get; set; } = null!;

    [JsonProperty(PropertyName = "PlantsinRow")]
    public double PlantInRow { get; set; }

    public double Row1_Plants { get; set; }
    public double Row2_Plants { get; set; }
    public double Row3_Plants { get; set; }
    public double Row4_Plants { get; set; }
    public double Row5_Plants { get; set; }
    public double PlantsPRow { get; set; }
    public double MinSpacing_project { get; set; }
    public double MaxSpacing_project { get; set; }

    /// <summary>
    /// Reads the model's projected mean spacing into PlantSpacing.
    /// </summary>
    [JsonProperty(PropertyName = "MeanSpacing_project")]
    public double PlantSpacing { get; set; }

    public double SpacingVar_project { get; set; }
    public double MinSpacing_w_o_proj { get; set; }
    public double MaxSpacing_w_o_proj { get; set; }
    public double MeanSpacing_w_o_proj { get; set; }
    public double SpacingVar_w_o_proj { get; set; }
    public double Row1_Length { get; set; }
    public double Row2_Length { get; set; }
    public double Row3_Length { get; set; }
    public double Row4_Length { get; set; }
    public double Row5_Length { get; set; }
    public double Row_Length { get; set; }

    /// <summary>
    /// The validator treats a nonzero value here, or in PlantsPerAcre, as proof of usable
    /// plant-stand data.
    /// </summary>
    [JsonProperty(PropertyName = "PlantsPFoot")]
    public double PlantsPerFoot { get; set; }

    [JsonProperty(PropertyName = "PlantsPAc")]
    public double PlantsPerAcre { get; set; }
}
