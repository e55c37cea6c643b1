/*
 * Holds one Element2 CSV line as text, one string property per column, in the same order as the
 * positions Element2CSVLoader reads them from: index 0 for ReportId through 32 for ResultText.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats.Element2;

public class Element2RowData
{
    /// <summary>
    /// Every property starts as an empty string rather than null, so a row built with no values
    /// reads as all blanks; the loader builds such rows for lines of the wrong width.
    /// </summary>
    public string ReportId { get; set; } = "";
    public string LabNumber { get; set; } = "";
    public string LotReferenceNumber { get; set; } = "";
    public string SampleId { get; set; } = "";
    public string ClientProjectNumber { get; set; } = "";
    public string ProjectName { get; set; } = "";
    public string ProjectLocation { get; set; } = "";
    public string ProjectLegalLocation { get; set; } = "";
    public string ProjectPO { get; set; } = "";
    public string ProjectAcctCode { get; set; } = "";
    public string SampleLocation { get; set; } = "";
    public string DateSampled { get; set; } = "";
    public string SamplingMethod { get; set; } = "";
    public string SampledBy { get; set; } = "";
    public string SamplingCompany { get; set; } = "";
    public string SiteId { get; set; } = "";
    public string SampleDescription { get; set; } = "";
    /// <summary>
    /// SampledDate is filled from column 17 and DateSampled from column 11. Both are kept as
    /// separate raw strings with no date parsing.
    /// </summary>
    public string SampledDate { get; set; } = "";
    public string SampledTime { get; set; } = "";
    public string SampleDepth { get; set; } = "";
    public string DepthUOM { get; set; } = "";
    public string LegalLocation { get; set; } = "";
    public string Description2 { get; set; } = "";
    public string CompletedDate { get; set; } = "";
    public string Matrix { get; set; } = "";
    public string ReportResultsGroup { get; set; } = "";
    public string Method { get; set; } = "";
    public string ParameterName { get; set; } = "";
    public string ParameterDescription { get; set; } = "";
    public string Unit { get; set; } = "";
    /// <summary>
    /// DetectionLimit and Result stay as text, so any number parsing happens wherever these rows
    /// are consumed.
    /// </summary>
    public string DetectionLimit { get; set; } = "";
    public string Result { get; set; } = "";
    public string ResultText { get; set; } = "";
}
