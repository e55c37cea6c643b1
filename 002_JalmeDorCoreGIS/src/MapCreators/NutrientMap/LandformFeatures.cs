namespace JalmeDor.Core.GIS.MapCreators.NutrientMap;

// Represents the data structure for a landform classification
public record LandformFeatures(double Elevation, double Profile, double Plan);
