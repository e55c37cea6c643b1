/*
 * Holds one field's entry in the report: display strings for farm, field, acreage, crop and crop
 * year, header and footer logo paths, and one page model for each report page. Every member starts
 * as an empty string or a new instance, so a new entry has no null members.
 */
namespace CropRecordsPCL.Reports.YieldPotentialProgramReport
{
    public class YieldPotentialProgramReportXMLField
    {
        /// <summary>
        /// Header is a public field, not a property, unlike the other members.
        /// </summary>
        public YieldPotentialProgramReportHeader Header = new();

        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        /// <summary>
        /// Acres and AcresGPS hold text already formatted for display, not numeric values.
        /// </summary>
        public string Acres { get; set; } = "";
        public string AcresGPS { get; set; } = string.Empty;
        public string AcresUnitHeader { get; set; } = "";
        public string Landlocation { get; set; } = string.Empty;
        public string CurrentCrop { get; set; } = string.Empty;
        public string CurrentCropYear { get; set; } = string.Empty;

        public YieldMapPage YieldMapPage { get; set; } = new();
        public SwatMapPage SwatMapPage { get; set; } = new();
        public MultiYearYieldMapPage MultiYearYieldMapPage { get; set; } = new();
        public MultiYearStabilityPage MultiYearStabilityPage { get; set; } = new();
        public ElnoRexSummaryPage ElnoRexSummaryPage { get; set; } = new();
        public QualeVexSummaryPage QualeVexSummaryPage { get; set; } = new();
        public WeatherAndRootActivityPage WeatherAndRootActivityPage { get; set; } = new();
        public SoilTestSummaryPage SoilTestSummaryPage { get; set; } = new();
        public ProfitMapPage ProfitMapPage { get; set; } = new();

        public string HeaderLogoPath { get; set; } = string.Empty;
        public string FooterLogoPath { get; set; } = string.Empty;

        public WaterReferenceMapsPage WaterReferenceMapsPage { get; set; } = new();
    }
}
