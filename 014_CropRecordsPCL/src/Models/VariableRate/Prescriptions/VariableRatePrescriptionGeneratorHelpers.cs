using CropRecordsPCL.Models.VariableRate.Prescriptions.Dtos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models.Rasters;
using CropRecordsPCL.SwatMaps;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using NetTopologySuite.Mathematics;
using BitMiracle.LibTiff.Classic;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.NTS;
using CropRecordsPCL.GIS.NTS.GeometryTransforms;
using CropRecordsPCL.TalreVans;
using Grid = CropRecordsPCL.GIS.SurferGrid.Grid;
using static CropRecordsPCL.SwatConstants.VariableRatePrescriptions;
using static CropRecordsPCL.SwatConstants.MachineControllers.InterpolationOptions;

namespace CropRecordsPCL.Models.VariableRate.Prescriptions;

/// <summary>
/// Turns zone grids into per-product rate grids, applies drawn mods, and writes and merges
/// prescription outputs.
/// </summary>
public static class VariableRatePrescriptionGeneratorHelpers
{
  public const int SmoothRadiusInCells = 4;

  /// <summary>
  /// Surfer Grid files have a max decimal precision of 1 so 
  /// make our shapefile's numeric fields the same
  /// </summary>
  public const int ShapefileNumericDecimalPrecision = 1;

  /// <summary>
  /// Create a prescription product of an agricultural field and its zones with multiple layers
  /// for each product.
  /// </summary>
  /// <param name="swatMapGrid"></param>
  /// <param name="layer"></param>
  /// <returns></returns>
  public static  Grid CreateLayerRatesGrid(Grid swatMapGrid, VRMRProduct layer, List<PrescriptionMod_Dto> mods, int utmZone, bool isNorthernHemisphere, int layerIndex, PrescriptionExportSettingsDto exportSettings)
  {
    // Rates are written into a clone so the source zone map keeps its zone values, which
    // interpolation and zone lookup still read.
    Grid productGrid = GridCloner.Clone(swatMapGrid); 

    if (layer.ZoneRates == null || layer.ZoneRates.Length == 0)
    {
      throw new InvalidOperationException("ZoneRates must be defined and contain at least one rate.");
    }

    // Base rates must be in place before mods, because mods scale or replace the values already in
    // the grid.
    ApplyRates(productGrid, layer, swatMapGrid, exportSettings);

    // Interpolated mods run before uninterpolated ones, so a later uninterpolated mod overwrites
    // cells without being smoothed again.
    productGrid = ApplyInterpolatedMods(mods, utmZone, isNorthernHemisphere, layerIndex, productGrid);

    productGrid = ApplyUninterpolatdMods(mods, utmZone, isNorthernHemisphere, layerIndex, productGrid);

    return productGrid;
  }

  private static void ApplyRates(Grid productGrid, VRMRProduct layer, Grid swatMapGrid,  PrescriptionExportSettingsDto exportSettings)
  {
    switch (exportSettings.InterpolationOption)
    {
      case InterpolationOption.Interpolated:
        ApplyRatesInterpolated(productGrid, layer.ZoneRates, swatMapGrid);
        break;
      case InterpolationOption.Uninterpolated:
        ApplyRatesUninterpolated(productGrid, layer.ZoneRates);
        break;

      // Custom and any unknown option fall back to the layer's own Interpolated flag.
      case InterpolationOption.Custom:
      default:
          if (layer.Interpolated)
          {
              ApplyRatesInterpolated(productGrid, layer.ZoneRates, swatMapGrid);
          }
          else
          {
              ApplyRatesUninterpolated(productGrid, layer.ZoneRates);
          }
          break;
    }
  }

  private static void ApplyRatesInterpolated(Grid layerGrid, double[] zoneRates, Grid swatMapGrid)
  {
    // The interpolated array is indexed the same as layerGrid.Points, so both grids must share
    // point order and size; the clone above keeps that.
    float[] interpolate = RateInterpolator.GetInterpolatedRates(new GrdFile(swatMapGrid), zoneRates);

    for (int i = 0; i < layerGrid.Points.Count; i++)
    {
      GridPoint point = layerGrid.Points[i];

      // Null cells stay null so areas outside the field are not given a rate.
      if (point.Value != layerGrid.NullValueFloat && point.Value != layerGrid.NullValueDouble)
      { 
        layerGrid.Points[i].Value = interpolate[i];
      }
    }

    GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(layerGrid);
  }

  private static Grid ApplyInterpolatedMods(List<PrescriptionMod_Dto> mods, int utmZone, bool isNorthernHemisphere, int layerIndex, Grid layerGrid)
  {
    //apply mods
    foreach (PrescriptionMod_Dto mod in mods.Where(x => x.Interpolated))
    {
      Raster<bool> modMask = CreateModMask(layerGrid, mod, layerIndex, utmZone, isNorthernHemisphere);
      // ApplyModToGrid returns a new grid, so the reassignment is needed for the next mod and for
      // the smoothing to see the change.
      layerGrid = ApplyModToGrid(layerGrid, mod, modMask);
      // Only interpolated mods are blended into their surroundings; uninterpolated mods keep hard
      // edges.
      SmoothModBoundary(layerGrid, modMask, mod);
    }

    return layerGrid;
  }

  private static Grid ApplyUninterpolatdMods(List<PrescriptionMod_Dto> mods, int utmZone, bool isNorthernHemisphere, int layerIndex, Grid layerGrid)
  {
    //apply mods
    foreach (PrescriptionMod_Dto mod in mods.Where(x => x.Interpolated == false))
    {
      Raster<bool> modMask = CreateModMask(layerGrid, mod, layerIndex, utmZone, isNorthernHemisphere);
      layerGrid = ApplyModToGrid(layerGrid, mod, modMask);
    }
    return layerGrid;
  }

  /// <summary>
  /// Smooths the boundary of a modified region so values blend with the surrounding cells.
  /// </summary>
  /// <remarks>
  /// <para>
  /// Cells holding the null value, NaN or zero are excluded from smoothing.
  /// </para>
  /// <para>
  /// The fringe cells are smoothed twice with a Gaussian kernel of radius
  /// <see cref="SmoothRadiusInCells"/>: first using the mod mask, then using the inverted mod mask.
  /// The smoothed values are written back to the grid and its low and high values are updated.
  /// </para>
  /// </remarks>
  /// <param name="layerGrid">The prescription grid after mod application. Values are updated in-place.</param>
  /// <param name="modMask">Raster marking which cells belong to the mod zone.</param>
  /// <param name="mod">The mod that was applied.</param>
  private static void SmoothModBoundary(Grid layerGrid, Raster<bool> modMask, PrescriptionMod_Dto mod)
  {
    Raster<double> valuesRaster = CreateValuesRaster(layerGrid);
    double nullValue = Utils.NullValueFloat();
    Func<double, bool> isExcluded = val =>
      val == nullValue || double.IsNaN(val) || val == 0;

    // The first pass smooths inside the mod edge, the second smooths the surrounding cells just
    // outside it, so both sides of the boundary blend.
    SmoothModFringeCells(valuesRaster, modMask.Cells, SmoothRadiusInCells, isExcluded);

    bool[] outerMask = CreateInvertedMask(modMask);

    SmoothModFringeCells(valuesRaster, outerMask, SmoothRadiusInCells, isExcluded);

    ApplyValuesRasterToGrid(valuesRaster, layerGrid);
    GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(layerGrid);
  }

  private static bool[] CreateInvertedMask(Raster<bool> modMask)
  {
    bool[] inverted = new bool[modMask.Cells.Length];
    for (int i = 0; i < modMask.Cells.Length; i++)
    {
      inverted[i] = !modMask.Cells[i];
    }
    return inverted;
  }

  /// <summary>
  /// Smooths only the fringe cells selected by modMask and writes the result back into map.Cells in
  /// place.
  /// </summary>
  public static void SmoothModFringeCells(
    Raster<double> map,
    bool[] modMask,
    int smoothRadiusInCells,
    Func<double, bool>? isExcluded = null)
  {
    double[,] kernel = GIS.SmoothingKernelCreators.CreateGaussianKernel<double>(
      smoothRadiusInCells,
      smoothRadiusInCells / 2f);

    double[] originalValues = map.Cells;
    double[] src = GIS.MapSmoothers.SmoothCoreFringe(
      originalValues,
      modMask,
      map.Width,
      map.Height,
      kernel,
      Utils.NullValueFloat(),
      isExcluded);

    // Copying into the existing array updates the raster the caller holds instead of replacing its
    // buffer.
    Array.Copy(src, originalValues, src.Length);
  }

  public static void ApplyRatesUninterpolated(Grid grid, IReadOnlyList<double> newZoneValues)
  {
    foreach (GridPoint point in grid.Points)
    {
      if (point.Value != grid.NullValueFloat && point.Value != grid.NullValueDouble)
      {
        int zoneOfThisValue = GridColorToSwatZone.GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(grid, point.Value);

        // Zones are 1-based, so zone 1 reads newZoneValues[0]; a zone outside 1..Count gets a rate
        // of 0.
        float newValue = zoneOfThisValue > 0 && zoneOfThisValue <= newZoneValues.Count
          ? (float)newZoneValues[zoneOfThisValue - 1]
          : 0f;
        point.Value = newValue;
      }
    }

    GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);
  }

  /// <summary>
  /// Throws on null or empty input because the writer needs at least one feature to build the DBF
  /// fields from.
  /// </summary>
  public static void WriteAllPrescriptionPolygons(IEnumerable<IFeature> features, string shpPath)
  {
    ArgumentNullException.ThrowIfNull(features);

    if (!features.Any())
    {
      throw new ArgumentException("ShapefileWriter requires at least one feature to be written.");
    }

    DbfField[] dbfFields = features.GetDbfFields();

    ShapefileWriterOptions opt = new ShapefileWriterOptions(ShapeType.Polygon, dbfFields);

    using var writer = Shapefile.OpenWrite(shpPath, opt);
    writer.Write(features);

    // Deleting the .cpg after writing keeps the code page file out of the output.
    RemoveCPG(shpPath);
  }
  /// <summary>
  /// Resolves each attribute's type from the first feature that has a non-null value for it,
  /// stopping as soon as every name seen so far is resolved.
  /// </summary>
  private static DbfField[] GetDbfFields(this IEnumerable<IFeature> features)
  {
    if (features == null || !features.Any())
    {
      return null;
    }

    HashSet<string> allAttributeNames = new HashSet<string>();
    List<string> resolvedAttributeNames = new List<string>();
    Dictionary<string, Type> attributeTypes = new Dictionary<string, Type>();

    foreach (var feature in features)
    {
      AddAttributes(allAttributeNames, resolvedAttributeNames, attributeTypes, feature.Attributes);
      if (allAttributeNames.Count == resolvedAttributeNames.Count)
      {
        // Names first seen on features after this point are left out of the DBF schema.
        return GetDbfFields(resolvedAttributeNames, attributeTypes);
      }
    }

    IEnumerable<string> unknownAttr = allAttributeNames.Except(resolvedAttributeNames);

    // Thrown when an attribute is null on every feature, since no type can be worked out for it.
    throw new ShapefileException(
      $"Cannot determine DBF attribute type for following attributes: {string.Join(", ", unknownAttr)}");
  }
  private static void AddAttributes(HashSet<string> allAttributeNames,
    List<string> resolvedAttributeNames, Dictionary<string, Type> attributeTypes,
    IAttributesTable attributes)
  {
    if (attributes == null)
    {
      return;
    }

    foreach (string name in attributes.GetNames())
    {
      // A name already typed is skipped; a name that was only null so far is tried again on later
      // features.
      if (!attributeTypes.ContainsKey(name))
      {
        allAttributeNames.Add(name);
        Type valueType = GetType(attributes, name);
        if (valueType != typeof(object))
        {
          resolvedAttributeNames.Add(name);
          attributeTypes.Add(name, valueType);
        }
      }
    }
  }
  private static DbfField[] GetDbfFields(List<string> attributeNames, Dictionary<string, Type> attributeTypes)
  {
    if (attributeNames.Count == 0 || attributeTypes.Count == 0)
    {
      return null;
    }

    DbfField[] fields = new DbfField[attributeNames.Count];
    for (int i = 0; i < attributeNames.Count; i++)
    {
      string fieldName = attributeNames[i];
      Type fieldType = attributeTypes[fieldName];

      DbfField dbfField;

      // Always use the decimal-specific field for floating point types.
      // This prevents numeric attributes from being misinterpreted as integers
      // when all inspected values happen to be whole numbers (e.g. 200.0).
      if (fieldType == typeof(double) ||
          fieldType == typeof(float) ||
          fieldType == typeof(double?) ||
          fieldType == typeof(float?))
      {
        // Full precision maintained, 18 total digits, 1 decimal.
        // This explicitly forces floating point support in the DBF.
        dbfField = new DbfNumericDecimalField(fieldName, 18, 1);
      }
      else
      {
        dbfField = DbfField.Create(fieldName, fieldType);
      }

      fields[i] = dbfField;
    }

    return fields;
  }
  private static Type GetType(IAttributesTable attributes, string attributeName)
  {
    object value = attributes.GetOptionalValue(attributeName);
    if (value == null)
    {
      return typeof(object);
    }

    //Doubles are always detected as a floating point type, even with no decimal,
    //so later features with fractional values keep their precision.
    if (value is double)
    {
      return typeof(double);
    }
    else if (value is string stringValue)
    {
      // Numeric strings are typed by whether they contain a dot, e.g. "12" gives long and "12.5"
      // gives double.
      if (double.TryParse(stringValue, out double doubleStringValue))
      {
        if (!stringValue.Contains('.'))
          return typeof(long);
        else
          return typeof(double);
      }
      return typeof(string);
    }

    return value.GetType();
  }

  private static void RemoveCPG(string shpPath)
  {
    //NTS is outputting cpg "ANSI 1252" shapefile breaking the Cropwat2
    string cpgPath = Path.ChangeExtension(shpPath, ".cpg");

    if (File.Exists(cpgPath))
    {
      File.Delete(cpgPath);
    }
  }

  /// <summary>
  /// Merges per-field CSVs into one table of Field, Zone and the sorted union of every other
  /// header; cells a file lacks are written as "0".
  /// </summary>
  public static string CreateRxCsv((string filename, string csvData)[] prescriptionData)
  {
    // Track all unique error headers across all files
    SortedSet<string> allErrorHeaders = new SortedSet<string>();
    List<Dictionary<string, string>> mergedData = new List<Dictionary<string, string>>();

    // Process each pair of FileName and CSV data
    foreach ((string filename, string csvData) in prescriptionData)
    {
      string actualFilename = filename;
      using (StringReader reader = new StringReader(csvData))
      {
        // Read header line to get error header names
        string[]? headerLine = reader.ReadLine()?.Split(',');
        if (headerLine == null)
        {
          throw new InvalidOperationException("CSV missing headers.");
        }

        // Store all error headers for later use
        string[] errorHeaders = headerLine;

        // Read all data rows
        List<string[]> dataRows = new List<string[]>();
        string? line;
        while ((line = reader.ReadLine()) != null)
        {
          dataRows.Add(line.Split(','));
        }

        // Track error headers
        foreach (string header in errorHeaders.Skip(1))
        {
          allErrorHeaders.Add(header);
        }

        foreach (string[] row in dataRows)
        {
          // Create dictionary for this row, using filename and Zone columns
          Dictionary<string, string> record = new Dictionary<string, string>
          {
            ["Field"] = actualFilename,
            ["Zone"] = row[0] // First column is Zone
          };

          // Store all error column values using actual header names
          for (int i = 1; i < row.Length; i++)
          {
            // A row with more cells than headers throws here, because errorHeaders[i] is out of
            // range.
            record[errorHeaders[i]] = row[i];
          }

          mergedData.Add(record);
        }
      }
    }

    // Create the merged CSV with consistent headers
    List<string> mergedHeaders = new List<string> { "Field", "Zone" };
    mergedHeaders.AddRange(allErrorHeaders);

    StringWriter writer = new StringWriter();
    writer.WriteLine(string.Join(",", mergedHeaders));

    // Write data rows
    foreach (Dictionary<string, string> row in mergedData)
    {
      List<string> rowValues = mergedHeaders.Select(header =>
        row.TryGetValue(header, out string? value) ? value : "0").ToList();

      writer.WriteLine(string.Join(",", rowValues));
    }

    return writer.ToString();
  }

  /// <summary>
  /// Unions all mod geometries and applies the mod to the attributes of the features it intersects.
  /// Attributes are derived by applying the mod operation to the shapefile value.
  /// </summary>
  /// <param name="sourceFeatures"></param>
  /// <param name="mod"></param>
  /// <returns></returns>
  public static FeatureCollection ApplyModToShapefile(FeatureCollection sourceFeatures, PrescriptionMod_Dto mod,
    bool isContourPolygon = false)
  {
    FeatureCollection modifiedFeatures = new FeatureCollection();

    // A single geometry is used as is; several are unioned so overlapping parts are not modified
    // twice.
    Geometry unionModGeometry = mod.Geometries.Count == 1 ? mod.Geometries[0] : new GeometryFactory()
      .BuildGeometry(mod.Geometries).Union();

    foreach (var feature in sourceFeatures)
    {
      // The envelope test is a cheap filter that runs before the exact intersection test.
      if (!unionModGeometry.EnvelopeInternal.Intersects(feature.Geometry.EnvelopeInternal) 
        || !unionModGeometry.Intersects(feature.Geometry))
      {
        modifiedFeatures.Add(feature);
        continue;
      }

      // Check if this is a contour polygon that needs splitting
      if (isContourPolygon)
      {
        // Split the polygon into parts inside and outside the mod geometry
        Geometry featureGeometry = feature.Geometry;
        // Contour polygons are split so only the part inside the mod is changed; the part outside
        // keeps its source values.
        Geometry intersectionPart = featureGeometry.Intersection(unionModGeometry);
        Geometry differencePart = featureGeometry.Difference(unionModGeometry);

        // Process the intersection part (inside mod geometry) - apply mod
        if (!intersectionPart.IsEmpty)
        {
          foreach (Geometry polyGeom in GetIndividualPolygons(intersectionPart))
          {
            var modifiedFeature = CreateFeature(polyGeom, feature.Attributes);
            foreach (var layer in mod.Layers)
            {
              if (layer.ModApplied)
              {
                  // LayerNumber is 1-based and maps to the attribute at that position, so
                  // attribute order must follow layer order.
                  string attrNameToModify = feature.Attributes.GetNames()[layer.LayerNumber - 1];
                  if (!string.IsNullOrEmpty(attrNameToModify))
                  {
                      // The cast throws unless the attribute is stored as a double.
                      double sourceValue = (double)feature.Attributes[attrNameToModify];
                      modifiedFeature.Attributes[attrNameToModify] = ApplyModValue(sourceValue, mod);
                  }
              }
            }
            modifiedFeatures.Add(modifiedFeature);
          }
        }

        // Process the difference part (outside mod geometry) - don't apply mod
        if (!differencePart.IsEmpty)
        {
          foreach (Geometry polyGeom in GetIndividualPolygons(differencePart))
          {
            var unmodifiedFeature = CreateFeature(polyGeom, feature.Attributes);
            modifiedFeatures.Add(unmodifiedFeature);
          }
        }
      }
      else
      {
        // Original behavior for non-contour features
        foreach (var layer in mod.Layers)
        {
          if (layer.ModApplied)
          {
            string attrNameToModify = feature.Attributes.GetNames()[layer.LayerNumber - 1];
            if (!string.IsNullOrEmpty(attrNameToModify))
            {
                double sourceValue = (double)feature.Attributes[attrNameToModify];
                // Non-contour features are changed in place, so the source collection sees the new
                // values too.
                feature.Attributes[attrNameToModify] = ApplyModValue(sourceValue, mod);
            }
          }
        }
        modifiedFeatures.Add(feature);
      }
    }

    return modifiedFeatures;
  }

  /// <summary>
  /// Marks the non-null cells whose point falls inside any mod geometry, and only when that layer's
  /// mod is applied.
  /// </summary>
  public static Raster<bool> CreateModMask(Grid grid, PrescriptionMod_Dto mod, int layerIndex, int? utmZone, bool? isNorthernHemisphere)
  {

    Raster<bool> modMask = new Raster<bool>(grid.XCols, grid.YRows);

    foreach (GridPoint point in grid.Points)
    {
      Geometry gridPointGeometry = CreatePointGeometry(point);
      
      if (utmZone is not null || isNorthernHemisphere is not null)
      {
        // Grid points are taken as UTM and moved to WGS84 to match the mod geometries; if only one
        // of the two arguments is given, .Value throws.
        UtmToWGS84Transform UtmToWgs84 = new UtmToWGS84Transform(utmZone.Value, isNorthernHemisphere.Value);
        gridPointGeometry = GeometryTransformer.TransformCoordinates(gridPointGeometry, UtmToWgs84.Transform);
      }

      foreach (Geometry modGeom in mod.Geometries)
      {
        if (modGeom.EnvelopeInternal.Intersects(gridPointGeometry.EnvelopeInternal)
          && modGeom.Intersects(gridPointGeometry)
          && mod.Layers[layerIndex].ModApplied
          && point.Value != grid.NullValueDouble
          && point.Value != grid.NullValueFloat)
        {
          modMask.Cells[point.YPos * modMask.Width + point.XPos] = true;
        }
      }
    }

    return modMask;
  }

  public static Raster<bool> CreatePointArrayMask(double[,] points)
  {
    // The array is [row, column], so dimension 1 is the width and dimension 0 is the height.
    int width = points.GetLength(1);
    int height = points.GetLength(0);

    Raster<bool> modMask = new Raster<bool>(width, height);
    float nullValue = Utils.NullValueFloat();

    for (int y = 0; y < height; y++)
    {
      for (int x = 0; x < width; x++)
      {
        if (points[y, x] != nullValue)
        {
          int index = y * width + x;
          modMask.Cells[index] = true;
        }
      }
    }

    return modMask;
  }

  /// <summary>
  /// Converts a grid from a SurferGrid into a value raster
  /// where the value is the value of the grid at that position.
  /// </summary>
  /// <param name="grid">The grid to convert.</param>
  /// <returns>A value raster of the grid.</returns>
  public static Raster<double> CreateValuesRaster(Grid grid)
  {
    Raster<double> valuesRaster = new Raster<double>(grid.XCols, grid.YRows);
    foreach (GridPoint point in grid.Points)
    {
      // Cells are row-major: index = YPos * Width + XPos, e.g. (x 3, y 2) on width 10 is 23.
      valuesRaster.Cells[point.YPos * valuesRaster.Width + point.XPos] = point.Value;
    }

    return valuesRaster;
  }
  
  public static void ApplyValuesRasterToGrid(Raster<double> valuesRaster, Grid grid)
  {
    for (int n = 0; n < grid.Points.Count; n++)
    {
      GridPoint point = grid.Points[n];
      point.Value = valuesRaster.Cells[point.YPos * valuesRaster.Width + point.XPos];
    }
  }



  /// <summary>
  /// Applies a mod only to the cells specified by the modMask.
  /// </summary>
  /// <param name="grid"></param>
  /// <param name="mod"></param>
  /// <param name="modMask"></param>
  public static Grid ApplyModToGrid(Grid grid, PrescriptionMod_Dto mod, Raster<bool> modMask)
  {
    // Works on a clone and returns it, so callers must use the return value.
    Grid modGrid = GridCloner.Clone(grid);
      foreach (GridPoint point in modGrid.Points)
      {
        if (modMask.Cells[point.YPos * modMask.Width + point.XPos])
        { 
          point.Value = ApplyModValue(point.Value, mod);
        }
      }

      GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(modGrid);

    return modGrid;
  }

  private static Feature CreateFeature(Geometry geometry, IAttributesTable sourceAttributes)
  {
    AttributesTable attributes = new();
    foreach (string name in sourceAttributes.GetNames())
    {
      attributes.Add(name, sourceAttributes[name]);
    }
    return new Feature(geometry, attributes);
  }

  /// <summary>
  /// Only polygons are returned; lines or points from the split are dropped.
  /// </summary>
  private static IEnumerable<Geometry> GetIndividualPolygons(Geometry geometry)
  {
    // Simple implementation to extract polygons from a geometry
    if (geometry is MultiPolygon multiPoly)
    {
      foreach (Geometry geom in multiPoly.Geometries)
      {
        yield return geom;
      }
    }
    else if (geometry is Polygon poly)
    {
      yield return poly;
    }
  }

  private static Geometry CreatePointGeometry(GridPoint point)
  {
    GeometryFactory factory = new();
    return factory.CreatePoint(new Coordinate(point.X, point.Y));
  }

  private static double ApplyModValue(double sourceValue, PrescriptionMod_Dto mod)
  {
    // Zero cells mean no product applied and stay zero unless the mod opts in.
    if (sourceValue == 0 && !mod.ApplyToNoProductApplied)
    {
      return sourceValue;
    }

    double rateValue;

    // A percent unit gives a rate relative to the cell, e.g. 200 at 10% gives 20, so Add gives
    // 220; any other unit uses Rate directly.
    if (mod.Unit == "%")
      rateValue = sourceValue * mod.Rate / 100.0;
    else
      rateValue = mod.Rate;
    double value = mod.Operation switch
    {
        "Add" => Math.Max(0, sourceValue + rateValue),
        "Subtract" => Math.Max(0, sourceValue - rateValue),
        "Divide" => Math.Max(0, sourceValue / rateValue),
        "Multiply" => Math.Max(0, sourceValue * rateValue),
        "Replace" => Math.Max(0, rateValue),
        _ => throw new ArgumentException($"Mod operation \"{mod.Operation}\" not implemented.")
    };
    return value;
  }

   /// <summary>
  /// Validates the mod operation, ensures the mod file exists, loads its geometries from the shapefile, and
  /// then validates the geometry types of those features
  /// </summary>
  /// <param name="modOperation"></param>
  /// <param name="modFile"></param>
  /// <param name="modsDirectory"></param>
  /// <returns></returns>
  /// <exception cref="ArgumentException"></exception>
  /// <exception cref="FileNotFoundException"></exception>
  /// <exception cref="InvalidOperationException"></exception>
  public static List<Geometry> LoadModGeometries(string modOperation, string modFile, string modsDirectory)
  {
    // The operation is checked before any file access.
    if (!ModTypes.All.Contains(modOperation))
    {
      throw new ArgumentException("Invalid mod operation: " + modOperation);
    }

    string modPath = Path.Combine(modsDirectory, modFile);
    if (!File.Exists(modPath))
    {
      throw new FileNotFoundException("Mod not found: " + modPath);
    }

    List<Geometry> geomertries = CropRecordsPCL.GIS.ShapefileHelper.GetGeometriesFromShapefile(modPath);

    if (geomertries.Count == 0 || geomertries == null)
    {
      throw new InvalidOperationException("Mod file " + modFile + " does not contain any geometries.");
    }

    return geomertries;
  }

}
