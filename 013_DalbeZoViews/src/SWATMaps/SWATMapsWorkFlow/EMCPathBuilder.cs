/*
 * Turns survey grid file paths and a layers-used choice into short prefix codes. The path method
 * checks all patterns against the first path before trying the second, so a match in the first
 * path wins. The layers-used methods map fixed labels to letters, and the second variant gives
 * longer codes for the single-grid choices.
 */
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
  public class EMCPathBuilder
  {
    /// <summary>
    /// E.g. given "T:\ASD\ASDFASDF\Media\ApplicationFiles\EM38\23sq_mi\5_m_grid\ec20220929_aftrDitches\ECShallowphi470_5mdark\ECShallow_wgs84.shp'
    ///     return EM
    /// </summary>
    public static string EMCTypePrefixFromEitherFilePath(string filePath1, string filePath2)
    {
      // Lowercasing makes the substring checks case-insensitive, so a folder such as \EC2022 still
      // matches; a null path throws here.
      string fp1 = filePath1.ToLower();
      string fp2 = filePath2.ToLower();

      if (fp1.Contains("\\ec")) return "EM";
      if (fp1.Contains("\\em")) return "EM";
      if (fp1.Contains("veris")) return "V";

      if (fp2.Contains("\\ec")) return "EM";
      if (fp2.Contains("\\em")) return "EM";
      if (fp2.Contains("veris")) return "V";
      // Only the second path is checked for an OM marker, so an "oms" folder in the first path
      // alone falls through to NOT_SURE_GRID.
      if (fp2.Contains("\\oms")) return "OM";

      return "NOT_SURE_GRID";
    }

    public static string EMCLayersUsedPrefix(string ecLayersUsed)
    {
      if (ecLayersUsed == "Both Grids") return "C";
      if (ecLayersUsed == "Shallow Only") return "S";
      if (ecLayersUsed == "Deep Only") return "D";
      if (ecLayersUsed == "EMC in Shallow's spot") return "C";
      // Any other label, including null, gives an empty prefix rather than throwing.
      return "";
    }

    /// <summary>
    /// SCal instead of S and DCal instead of D
    /// </summary>
    public static string EMCLayersUsedPrefix2(string ecLayersUsed)
    {
      if (ecLayersUsed == "Both Grids") return "C";
      if (ecLayersUsed == "Shallow Only") return "SCal";
      if (ecLayersUsed == "Deep Only") return "DCal";
      if (ecLayersUsed == "EMC in Shallow's spot") return "C";
      return "";
    }
  }
}
