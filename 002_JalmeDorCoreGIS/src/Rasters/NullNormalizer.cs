using System;
using System.Linq;
using CropRecordsPCL.GIS.MultiKMZExport;

namespace JalmeDor.Core.GIS.Rasters
{
  /// <summary>
  /// Normalizes null values from legacy SWAT or GIS formats into a standard float value.
  /// </summary>
  public static class NullNormalizer
  {
    /// <summary>
    /// Standardized null value used across the modern GeoTIFF pipeline.
    /// Based on commonly accepted null for floats: 1.70141E+38f
    /// </summary>
    public const float StandardNull = 1.70141E+38f;

    /// <summary>
    /// Converts potential legacy null markers into a standard float null value.
    /// Leaves valid values unchanged, normalizes invalid sentinel values.
    /// </summary>
    /// <param name="value">The float value to check and possibly convert.</param>
    /// <returns>Either the original value (if valid) or StandardNull.</returns>
    public static float Normalize(float value)
    {
      // Any legacy null becomes the single StandardNull. All other values, including NaN if no
      // check catches it, pass through unchanged.
      if (IsLegacyNull(value))
        return StandardNull;

      return value;
    }

    /// <summary>
    /// Determines if a given float value matches known legacy null representations.
    /// </summary>
    /// <param name="value">The float value to check.</param>
    /// <returns>True if the value is a known legacy null; otherwise false.</returns>
    private static bool IsLegacyNull(float value)
    {
      // Checked both as float and widened to double, because the Utils overloads may compare
      // against different constants.
      if (Utils.PointIsNull(value))
      {
        return true;
      }

      if (Utils.PointIsNull((double)value))
      {
        return true;
      }

      if (value.Equals(Utils.NullValueFloat()))
      {
        return true;
      }

      // Also treats anything PointIsNotNull rejects as null, which covers markers the earlier
      // checks missed.
      if (!Utils.PointIsNotNull((double)value))
      {
        return true;
      }
      return false;
    }
  }
}
