/*
 * Maps ElnoRex detection type strings to the chart metadata used in reports: row title, chart
 * title, both axis labels and the coverage image title. The coverage types share a "Leaf Area (%)"
 * vertical axis, and every entry uses "SWAT Zone" on the horizontal axis. The keys "plantsperf"
 * and "plantspers" map to identical metadata.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.ElnoRex;

namespace DalbeZo.Services
{
  /// <summary>
  /// Keys such as "cropearlystage" appear in the Kmz titles but not here, so indexing this table
  /// with them throws KeyNotFoundException; TryGetValue avoids that.
  /// </summary>
  public abstract class ReportConsts
  {
    /// <summary>
    /// With the class abstract and its constructor protected, it cannot be instantiated directly
    /// and serves only as a holder for the static table.
    /// </summary>
    protected ReportConsts() { }

    /// <summary>
    /// ChartTitle is used in charts in reports. ChartRowTitle is used in rows and tables and graphic items. Corresponding Titles for Kmz files in KmzConsts
    /// </summary>
    public static readonly Dictionary<string, ChartMetaData> ElnoRexReportLabels = new Dictionary<string, ChartMetaData>()
    {
      {"crop", new ChartMetaData() {ChartRowTitle = "Crop Cover %", ChartTitle = "Crop Coverage % by SWAT Zone", VerticalAxisLabel = "Leaf Area (%)", HorizontalAxisLabel = "SWAT Zone", CoverageImageTitle = "Crop Coverage"}},
      {"weeds", new ChartMetaData() {ChartRowTitle = "Weeds Cover %", ChartTitle = "Weeds Coverage % by SWAT Zone", VerticalAxisLabel = "Leaf Area (%)", HorizontalAxisLabel = "SWAT Zone", CoverageImageTitle = "All Weeds Coverage"}},
      {"plantspera", new ChartMetaData() {ChartRowTitle = "1,000 Plants / Acre", ChartTitle = "1,000 Plants / Acre by SWAT Zone", VerticalAxisLabel = "Thousand Plants / Acre", HorizontalAxisLabel = "SWAT Zone", CoverageImageTitle = "1,000 Plants / Acre"}},
      {"vegetation", new ChartMetaData() {ChartRowTitle = "Vegetation Cover %", ChartTitle = "Vegetation Coverage % by SWAT Zone", VerticalAxisLabel = "Leaf Area (%)", HorizontalAxisLabel = "SWAT Zone", CoverageImageTitle = "Vegetation Coverage"}},
      {"plantsperf", new ChartMetaData() {ChartRowTitle = "Plants / Square Foot", ChartTitle = "Plants / Square Foot by SWAT Zone", VerticalAxisLabel = "Plants / Square Foot", HorizontalAxisLabel = "SWAT Zone", CoverageImageTitle = "Plants / Square Foot"}},
      {"plantspers", new ChartMetaData() {ChartRowTitle = "Plants / Square Foot", ChartTitle = "Plants / Square Foot by SWAT Zone", VerticalAxisLabel = "Plants / Square Foot", HorizontalAxisLabel = "SWAT Zone", CoverageImageTitle = "Plants / Square Foot"}},
      {"kochia", new ChartMetaData() {ChartRowTitle = "Kochia Cover %", ChartTitle = "Kochia Coverage % by SWAT Zone", VerticalAxisLabel = "Leaf Area (%)", HorizontalAxisLabel = "SWAT Zone", CoverageImageTitle = "Kochia Coverage"}},
    };
  }
}
