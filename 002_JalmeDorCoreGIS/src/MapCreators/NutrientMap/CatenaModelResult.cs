/*
 * These are plain data carriers with no behaviour. CatenaModelResult is filled by
 * CatenaModelBuilder with a landform-to-value map and the fit coefficients. CentroidPrediction
 * holds per-centroid values, and DeviationResult holds a grid of deviation values with its extent.
 */
namespace JalmeDor.Core.GIS.MapCreators.NutrientMap;

// Represents the result of advanced catena modeling
public class CatenaModelResult
{
    public double ElevSlope { get; set; }
    /// <summary>
    /// After a successful fit, ElevInt holds the whole intercept and ProfInt and PlanInt are 0.
    /// After a fallback, all three equal the global average and every slope is 0.
    /// </summary>
    public double ElevInt { get; set; }
    public Dictionary<string, double> Model { get; set; } = new();
    public double PlanInt { get; set; }
    public double PlanSlope { get; set; }
    public double ProfInt { get; set; }
    public double ProfSlope { get; set; }
    public bool RegressionFailed { get; set; }
}

// Represents the data for creating centroid points (interpolated)
public class CentroidPrediction
{
    public double DeviationValue { get; set; }
    public NetTopologySuite.Geometries.Geometry? Geometry { get; set; }
    public string Landform { get; set; } = "";
    public double MeanValue { get; set; }
    public double X { get; set; }
    public double Y { get; set; }
    public double FinalValue { get; set; }
}

// Represents grid deviation interpolation results
public class DeviationResult
{
    public double[,] DeviationValues { get; set; } = new double[0, 0];
    public int GridSizeX { get; set; }
    public int GridSizeY { get; set; }
    public double MaxX { get; set; }
    public double MaxY { get; set; }
    public double MeanSampleValue { get; set; }
    public double MinX { get; set; }
    public double MinY { get; set; }
    public double[] GridX { get; set; } = Array.Empty<double>();
    public double[] GridY { get; set; } = Array.Empty<double>();
}
