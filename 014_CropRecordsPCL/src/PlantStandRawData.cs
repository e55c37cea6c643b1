/*
 * Holds one plant-stand result read from or written to JSON through Newtonsoft. Properties without
 * an attribute map to JSON keys of the same name.
 */
using LandMapRLibrary;
using Newtonsoft.Json;

public class PlantStandRawData
{
    /// <summary>
    /// The JSON key contains a space, so it cannot match the property name and has to be given
    /// explicitly.
    /// </summary>
    [JsonProperty("Total plants")]
    public double TotalPlants { get; set; }

    public string Image { get; set; }

    public double Image_Scale { get; set; }

    public double Row_Spacing { get; set; }

    public int Row_Count { get; set; }

    public double PlantsinRow { get; set; }

    /// <summary>
    /// Per-row values exist only as five numbered properties, here and in Row1_Length through
    /// Row5_Length, with no collection for further rows.
    /// </summary>
    public double Row1_Plants { get; set; }

    public double Row2_Plants { get; set; }

    public double Row3_Plants { get; set; }

    public double Row4_Plants { get; set; }

    public double Row5_Plants { get; set; }

    public int PlantsPRow { get; set; }

    public double MinSpacing_project { get; set; }

    public double MaxSpacing_project { get; set; }

    public double MeanSpacing_project { get; set; }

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

    public double PlantsPFoot { get; set; }

    public double PlantsPAc { get; set; }

    /// <summary>
    /// Flag is stored under the key Rows_in_range. With NullValueHandling.Ignore, a null Flag is
    /// left out when serializing, and a null in the JSON leaves the property unset.
    /// </summary>
    [JsonProperty("Rows_in_range", NullValueHandling = NullValueHandling.Ignore)]
    public string Flag { get; set; }
}
