using System.Collections.Generic;
namespace DalbeZo.Views.Admin.SoilTests.CustomFormatCreator;

/// <summary>
/// Per-sample row for the import preview. It keeps matched and unmatched values apart so each raw
/// value can be traced to where it went.
/// </summary>
public class SoilTestCustomFormatCreatorImportedSampleDisplay
{
  public string SampleName { get; set; } = "";
  public string LabNumber { get; set; } = "";
  public string SampleDepth { get; set; } = "";

  /// <summary>Metadata fields mapped from formatted values (for tracing).</summary>
  public string MetadataSummary { get; set; } = "";

  /// <summary>Nutrient results: nutrient/method/unit -> value (for tracing raw -> formatted).</summary>
  public Dictionary<string, string> Results { get; } = [];

  /// <summary>Human-readable summary of formatted matched values (shows formatted id -> value, e.g. "DTPA_Mehlich#3/mg-kg: 24.9;").</summary>
  public string MatchedSummary { get; set; } = "";

  /// <summary>Human-readable list of unmatched values (shows logical column -> value, e.g. "Zn_DTPA/mg/kg: 0.87;").</summary>
  public string UnmatchedSummary { get; set; } = "";

  /// <summary>Matched count.</summary>
  public int MatchedCount { get; set; }

  /// <summary>Unmatched count.</summary>
  public int UnmatchedCount { get; set; }

  /// <summary>NotImported role columns with their raw values, e.g. "Texture_Class: Loamy Sand; Organic_Matter_OM: 1.7".</summary>
  public string NotImportedSummary { get; set; } = "";
}
