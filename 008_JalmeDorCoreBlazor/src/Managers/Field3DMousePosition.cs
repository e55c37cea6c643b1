using Blazor3D.Maths;
using CropRecordsPCL.GIS;
using ReactiveUI;
using JalmeDor.Core.Blazor.ValueObjects;

namespace JalmeDor.Core.Blazor.Managers;

/// <summary>
/// Turns a model-space mouse position into UTM metres and then longitude/latitude, both carrying
/// the elevation in feet in Y.
/// </summary>
public class Field3DMousePosition(JalmeDor.Core.Blazor.ValueObjects.FieldViewer3DScene scene, Field3DGridGeometry gridGeometry)
{
    private const double MeterToFt = 3.28084;

    private readonly LatLngUTMConverter _converter = new();

    private JalmeDor.Core.Blazor.ValueObjects.FieldViewer3DScene Scene { get; } = scene;
    private Field3DGridGeometry GridGeometry { get; } = gridGeometry;
    private Vector3 _model = new();
    private Vector3 _world = new();
    private Vector3 _worldUtm = new();

    public Vector3 World => _world;
    public Vector3 Model => _model;
    public Vector3 WorldUtm => _worldUtm;
    public (Vector3, Vector3, Vector3) All => (Model, World, WorldUtm);

    public void Update(Vector3 position, float verticalScaling)
    {
        _model = position;
        _worldUtm = ConvertPositionToUtm(position, verticalScaling);
        // Must follow the UTM step, since the lat/lon conversion reads the freshly updated
        // WorldUtm.
        _world = ConvertPositionToLatLon(WorldUtm);
    }

    private Vector3 ConvertPositionToUtm(Vector3 position, float verticalScaling)
    {
        // Get the left-bottom coordinates of the field in UTM meters
        float left = GridGeometry.RealWorldBoundingBox.Min.X;
        float bottom = GridGeometry.RealWorldBoundingBox.Min.Z;

        float altitude = GridGeometry.RealWorldBoundingBox.Min.Y;

        // Undo vertical scaling of model; y is in decameters like x and z -> y meters
        double elevationOffset = position.Y / verticalScaling * 10d;

        // Get mouse height (elevation above origin) in feet
        double height = (altitude + elevationOffset) * MeterToFt;

        // A model unit of 1.5 gives 15 metres east of the field's left edge.
        double offsetX = position.X * 10d; // x is in decimeters -> x meters
        double offsetZ = position.Z * 10d; // z is in decimeters -> z meters

        // Convert 3d Position to UTM position
        double xCoord = offsetX + left;
        // The model Z axis runs opposite to UTM northing, hence the sign flip; e.g. offsetZ 20
        // with bottom 100 gives 80.
        double yCoord = (offsetZ - bottom) * -1;

        return new Vector3 { X = xCoord, Z = yCoord, Y = height };
    }
    private Vector3 ConvertPositionToLatLon(Vector3 utmPosition)
    {
        //Convert UTM coordinates into Lat Lon coordinates
        CRLatLon coords = _converter.convertUtmToLatLng(utmPosition.X, utmPosition.Z, Scene.FarmUtmZone, Scene.FarmIsNorthernHemisphere);

        // X holds longitude and Z latitude, matching the easting/northing axes of the UTM vector.
        return new Vector3 { X = coords.Lon, Z = coords.Lat, Y = utmPosition.Y };
    }
}
