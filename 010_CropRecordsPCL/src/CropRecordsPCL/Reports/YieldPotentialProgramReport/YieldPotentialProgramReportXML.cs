/*
 * Configures the YPP report. The constructor names it, sets xslIsGenerated to false and registers
 * the XSL resources the report uses. toXML serializes the instance using this class's own type.
 */
using System.Collections.Generic;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

public class YieldPotentialProgramReportXML : GenericReport
{
    public CR_Page_Footer PageFooter { get; set; } = new();

    /// <summary>
    /// A public field rather than a property, and it starts as an empty list.
    /// </summary>
    public List<YieldPotentialProgramReportXMLField> Fields = new();

    public YieldPotentialProgramReportXML()
    {
        ReportName = "YPP";
        xslIsGenerated = false;
        // Resource names are relative paths, added to the inherited xslFileResources in this
        // order.
        xslFileResources.Add("YieldPotentialProgramReport/YieldPotentialProgramReport.xsl");
        xslFileResources.Add("MasterPortraitYPP.xsl");
        xslFileResources.Add("YieldPotentialProgramReport/YPPPageHeader_StyleSheet.xsl");
        xslFileResources.Add("YieldPotentialProgramReport/YieldMap/YieldMapPage_StyleSheet.xsl");
        xslFileResources.Add("YieldPotentialProgramReport/MultiYearYieldMap/MultiYearYieldMapPage_StyleSheet.xsl");
        xslFileResources.Add("YieldPotentialProgramReport/MultiYearStability/MultiYearStabilityPage_StyleSheet.xsl");
        xslFileResources.Add("YieldPotentialProgramReport/ElnoRexSummary/ElnoRexSummaryPage_StyleSheet.xsl");
        xslFileResources.Add("YieldPotentialProgramReport/QualeVexSummary/QualeVexSummaryPage_StyleSheet.xsl");
        xslFileResources.Add("YieldPotentialProgramReport/WeatherAndRootActivity/WeatherAndRootActivityPage_StyleSheet.xsl");
        xslFileResources.Add("YieldPotentialProgramReport/SoilTestSummary/SoilTestSummaryPage_StyleSheet.xsl");
        xslFileResources.Add("YieldPotentialProgramReport/ProfitMap/ProfitMapPage_StyleSheet.xsl");
    }

    public override string toXML()
    {
        // Passes this class's own type rather than the base type, so the members declared here are
        // part of the type given to SerializeObject.
        return SerializeObject(typeof(YieldPotentialProgramReportXML));
    }
}
