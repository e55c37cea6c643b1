namespace CropRecordsPCL.GIS;

/// <summary>
/// Sampled pixel positions for one zone, each stored as (column, row).
/// </summary>
public class SoilTestPointsResult
{
    public string ZoneName = "";
    public List<Tuple<int, int>> points = new();
}
