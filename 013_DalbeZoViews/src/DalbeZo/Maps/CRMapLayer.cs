using CropRecordsPCL.GIS;
using System.Collections.ObjectModel;

namespace DalbeZo.Maps;

/// <summary>
/// A named layer of the map control; its items are drawn together, in the order of the map's layers.
/// </summary>
public class CRMapLayer
{
    public string MapLayerName { get; set; } = "";
    public ObservableCollection<MapControl2_MapItem> MapItems { get; } = [];

    public CRLatLonBounds GetExtents()
    {
        CRLatLonBounds extents = new();
        foreach (var mapItem in MapItems)
        {
            extents.AddBounds(mapItem.GetExtents());
        }
        return extents;
    }
}
