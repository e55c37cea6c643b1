namespace DalbeZo.Maps;

/// <summary>
/// What a map control offers its callers for overlays.
/// </summary>
public interface IMapsCallbacks
{
    void RemoveAllLayers();
    void AddJDMapOverlay(string mapLayerName, double minimumLatitude, double maximumLatitude, double minimumLongitude, double maximumLongitude, string filePath);
    void AddJDMapOverlays(List<MapOverlayDefinition> mapOverlayDefinitions);
}
