/*
 * Turns every flag in every layer into a short vertical line segment standing on the 3D elevation
 * surface. Update converts each flag to UTM, offsets it from the minimum of the grid's real-world
 * bounding box, and gets its base height from GetVerticalOrigin, which samples the scene's
 * elevation map; Build is Update with the grid's own vertical scaling.
 */
using Blazor3D.Geometires.Lines;
using Blazor3D.Maths;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.TD;
using JalmeDor.Core.Blazor.ValueObjects;

namespace JalmeDor.Core.Blazor.Managers;
public class Field3DLineGeometry
{
	public Field3DLineGeometry(FieldViewer3DScene scene, Field3DGridGeometry gridGeometry)
	{
		Scene = scene;
		GridGeometry = gridGeometry;
		_converter = new LatLngUTMConverter();
		Lines = new List<LineGeometry>();
	}

	FieldViewer3DScene Scene { get; }
	Field3DGridGeometry GridGeometry { get; }
	readonly LatLngUTMConverter _converter;

	public List<LineGeometry> Lines { get; private set; }

	public void Build(LayerSet layerSet)
	{
		Update(layerSet);
	}

	public void Update(LayerSet layerSet, float? verticallyScaleTo = null)
	{
		var lines = new List<LineGeometry>();
		float[] mapValues = Scene.ElevationGrid.Map.GetMapValues();
		// An explicit verticallyScaleTo overrides the grid's current VerticalScaling, and the
		// factor multiplies that value by 0.3048 and MetersToUrhoUnits.
		double verticalScaleFactor = (verticallyScaleTo ?? GridGeometry.VerticalScaling) * 0.3048 * GeometryGenerator.MetersToUrhoUnits;
		foreach (Layer layer in layerSet.Layers)
		{
			foreach ((SRVectorD2 flagLocation, SkiaSharp.SKColor color, float _, string title) in layer.Flags)
			{
				LineGeometry lineGeometry = new LineGeometry();
				// Non-UTM layers hold longitude in X and latitude in Y, hence the swapped argument
				// order.
				UTMPoint positionUtm = layer.IsUTM ? new UTMPoint(flagLocation.X, flagLocation.Y, Scene.FarmUtmZone, Scene.FarmIsNorthernHemisphere) : _converter.convertLatLngToUtm(flagLocation.Y, flagLocation.X);

				double vertOrigin = GetVerticalOrigin(mapValues, verticalScaleFactor, positionUtm);
				float easting = (float)(positionUtm.Easting - GridGeometry.RealWorldBoundingBox.Min.X) * GeometryGenerator.MetersToUrhoUnits;
				float northing = (float)(positionUtm.Northing - GridGeometry.RealWorldBoundingBox.Min.Z) * GeometryGenerator.MetersToUrhoUnits;
				var originOffset = new Vector3(easting, 0, northing);
				// Northing goes in as negative Z, and the segment runs 5 units straight up from
				// the sampled ground height.
				var lineEnd1 = new Vector3(originOffset.X, vertOrigin, -originOffset.Z);
				lineGeometry.Points.Add(lineEnd1);
				var lineEnd2 = new Vector3(originOffset.X, vertOrigin + 5, -originOffset.Z);
				lineGeometry.Points.Add(lineEnd2);
				lineGeometry.Name = title;
				lines.Add(lineGeometry);
			}
		}
		Lines = lines;
	}

	/// <summary>
	/// Get the height offset of a flag at the given position to keep up with vertical scaling
	/// </summary>
	private double GetVerticalOrigin(float[] mapValues, double verticalScaleFactor, UTMPoint positionUtm)
	{
		var grd = Scene.ElevationGrid;
		SRVector2 uv = GeometryHelperGeneric.GetUVAtRealWorldPosition(positionUtm.Easting, positionUtm.Northing, true, grd.Ylo, grd.Yhi, grd.Xlo, grd.Xhi, true, Scene.FarmUtmZone, Scene.FarmIsNorthernHemisphere);
		// UV is scaled to cell indices: with Nx = 100, u = 1.0 gives 100, which is clamped to 99;
		// v is clamped the same way inside u1d, so with Ny = 50, v = 1.0 gives row 49 and index
		// 49*100+99 = 4999.
		var uInt = (int)(uv.X * grd.Nx);
		var vInt = (int)(uv.Y * grd.Ny);
		// in case the uv resolved to 1
		uInt = Math.Min(uInt, grd.Nx - 1);
		var u1d = (Math.Min(vInt, grd.Ny - 1) * grd.Nx) + uInt;
		var value = 0.0;
		// Positions off the grid fall back to height 0 instead of indexing out of range.
		if (uInt >= 0 && vInt >= 0 && u1d < mapValues.Length)
		{
			value = mapValues[u1d] - grd.Zlo;
			value *= verticalScaleFactor;
		}
		return value;
	}
}
