/*
 * Holds an interpolated value grid with its axis coordinates, cell counts and bounding extents.
 * Every member is a settable property, and the arrays start empty rather than null.
 */
using System;
using CropRecordsPCL.GIS.SurferGrid;
using MathNet.Numerics.Interpolation;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using JalmeDor.Core.GIS.PolygridsCatena.Models;

namespace JalmeDor.Core.GIS.MapCreators.NutrientMap;

public class AdvancedInterpolationResult
{
  public double[,] Values { get; set; } = new double[0, 0];

  public double[] GridX { get; set; } = Array.Empty<double>();

  public double[] GridY { get; set; } = Array.Empty<double>();

  public int GridSizeX { get; set; }

  public int GridSizeY { get; set; }

  public double MinX { get; set; }

  public double MaxX { get; set; }

  public double MinY { get; set; }

  public double MaxY { get; set; }
}
