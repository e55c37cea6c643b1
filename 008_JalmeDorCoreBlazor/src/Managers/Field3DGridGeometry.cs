using Blazor3D.Maths;
using CropRecordsPCL;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.TD;
using JalmeDor.Core.Blazor.ValueObjects;

namespace JalmeDor.Core.Blazor.Managers;

/// <summary>
/// The field's terrain: the scene's elevation grid, trimmed to its data, as vertices and
/// triangles in scene units (see GeometryGenerator), with the surface texture laid over the top
/// layer's bounds.
/// </summary>
public class Field3DGridGeometry(FieldViewer3DScene scene, ViewportSettings viewportSettings)
{
    private float[,] _trimmedGrid;
    private CRBounds _layerBounds;
    private bool _layerIsUtm;

    private FieldViewer3DScene Scene { get; } = scene;
    private ViewportSettings ViewportSettings { get; } = viewportSettings;

    public bool Prepped { get; private set; }
    public float VerticalScaling { get; private set; }
    public SRBoundingBox RealWorldBoundingBox { get; private set; }
    public SRBoundingBox FieldViewBox { get; private set; }
    public Vector3 Target => new((FieldViewBox.Min.X + FieldViewBox.Max.X) / 2, (FieldViewBox.Min.Y + FieldViewBox.Max.Y) / 2, (FieldViewBox.Min.Z + FieldViewBox.Max.Z) / 2);
    public float[] VertexData { get; private set; }
    public uint[][] SurfaceMeshes { get; private set; }
    public uint[][] SideMeshes { get; private set; }

    public void PrepareGrid()
    {
        GrdFile grid = Scene.ElevationGrid;
        grid.PrepareGrdFileFor3DUsage();
        GeometryGenerator.CreateTrimmedGrid(grid, grid.CreateGridArray(ViewportSettings.SmoothingLevel), out _trimmedGrid, out SRBoundingBox realWorldBoundingBox);
        RealWorldBoundingBox = realWorldBoundingBox;
        Prepped = true;
    }

    /// <summary>
    /// A scaling of zero lets GeometryGenerator derive one from the grid's height range.
    /// </summary>
    public void Build(LayerSet layerSet, float verticalScaling)
    {
        VerticalScaling = verticalScaling;
        Update(layerSet);
    }

    public void Update(LayerSet layerSet)
    {
        // The top layer was grown to the bounds of the whole set when the surface image was made.
        Layer topLayer = layerSet.TopLayer;
        _layerBounds = topLayer is null ? null : new CRBounds { MaxY = topLayer.LatitudeNorth, MinY = topLayer.LatitudeSouth, MinX = topLayer.LongitudeWest, MaxX = topLayer.LongitudeEast };
        _layerIsUtm = topLayer?.IsUTM ?? false;
        Generate();
    }

    public void VerticallyScale(float verticalScale)
    {
        VerticalScaling = verticalScale;
        Generate();
    }

    private void Generate()
    {
        GrdFile grid = Scene.ElevationGrid;
        float verticalScaling = VerticalScaling;
        GeometryGenerator.GenerateGeometry(_trimmedGrid, grid.Xres, grid.Yres, grid.Zhi, grid.Zlo, RealWorldBoundingBox, _layerIsUtm, Scene.FarmUtmZone, Scene.FarmIsNorthernHemisphere, _layerBounds,
            ref verticalScaling, out float[] vertexData, out SRBoundingBox viewBox, out uint[][] surfaceMeshes, out uint[][] sideMeshes);
        VerticalScaling = verticalScaling;
        VertexData = vertexData;
        FieldViewBox = viewBox;
        SurfaceMeshes = surfaceMeshes;
        SideMeshes = sideMeshes;
    }
}
