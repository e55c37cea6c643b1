/*
 * Scene inputs: an elevation grid plus a UTM zone (default 13) and a hemisphere (default
 * northern).
 */
using CropRecordsPCL.GIS.MultiKMZExport;

namespace JalmeDor.Core.Blazor.ValueObjects;


public class FieldViewer3DScene
{
    public int FarmUtmZone { get; set; } = 13;
    public GrdFile ElevationGrid { get; set; }
    public bool FarmIsNorthernHemisphere { get; set; } = true;
}
