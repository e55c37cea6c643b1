namespace JalmeDor.Core.GIS.MapCreators.NutrientMap;

// Represents the global bounds for interpolation
public readonly record struct GlobalBounds(double XMin, double YMin, double XMax, double YMax);
