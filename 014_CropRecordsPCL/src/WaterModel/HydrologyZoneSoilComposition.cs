namespace CropRecordsPCL.WaterModel;

/// <summary>
/// The soil of one zone at one depth, as the water model takes it from the field's soil
/// properties table.
/// </summary>
public class HydrologyZoneSoilComposition
{
    public int Zone { get; set; }
    public string SoilClassification { get; set; } = "";
    public double Sand__percentage { get; set; }
    public double Clay__percentage { get; set; }
    public double OrganicMatter__percentage { get; set; }
    public double Gravels__percentage { get; set; }
    public double DensityFactor__unitless { get; set; }
    public double Salinity__DsPerM { get; set; }

    /// <summary>
    /// The starting moisture as stored in the table, in mm over the 300 mm (12 inch) layer; the
    /// water model divides it by 300 for the fraction.
    /// </summary>
    public double StartingMoistureFractionDouble { get; set; }
}
