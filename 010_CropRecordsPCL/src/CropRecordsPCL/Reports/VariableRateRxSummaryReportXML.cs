/*
 * Builds one combined report that places each field's variable-rate summary next to that field's
 * prescription data. The loader first awaits the prescription report loader and then loads the
 * summary report. For each summary field, it collects the prescription properties with the same
 * field name into one RxSummaryReportData. The combined report takes its temp directory paths from
 * the prescription report and its page footer from the summary report, and its constructor lists
 * the stylesheets of both reports.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Nutrients;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Reports.ReportComponents;
using Scrutor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports;

/// <summary>
/// Each instance is one field page: the field's summary data plus the prescriptions drawn for that
/// field.
/// </summary>
[XmlType("RxSummaryData")]
public class RxSummaryReportData
{
    [XmlElement("SummaryFields")]
    public VariableRateSummaryReportXMLField SummaryFields { get; set; }

    /// <summary>
    /// With XmlElement on the list, each prescription is written as a repeated RxProperties element
    /// with no wrapping element.
    /// </summary>
    [XmlElement("RxProperties")]
    public List<VariableRateRxReportProperties> RxProperties { get; set; } = new List<VariableRateRxReportProperties>();
}

[SRDISingleton]
public class VariableRateRxSummaryReportXML : GenericReport
{
    /// <summary>
    /// The loader fills this with one entry per summary field, in the summary report's field order.
    /// </summary>
    public  List<RxSummaryReportData> SummaryReportData { get; set; } = new List<RxSummaryReportData>();

    public CR_Page_Footer PageFooter { get; set; } = new CR_Page_Footer();

    public VariableRateRxSummaryReportXML()
    {
        ReportName = "RxSummaryReport";
        xslIsGenerated = false;
        // The prescription report's stylesheets are listed first and the summary report's follow,
        // so one transform has templates for both parts.
        xslFileResources.Add("VariableRateRxSummaryReport/VariableRateRxSummaryReport.xsl");
        xslFileResources.Add("Master.xsl");
        xslFileResources.Add("VariableRateRxReport/VariableRateRxReportTemplate.xsl");
        xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_Header.xsl");
        xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_FieldSummary.xsl");
        xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_Standard.xsl");
        xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_Fungicide.xsl");
        xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_Footer.xsl");
        xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_SoilTests.xsl");
        xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_ProductSummary.xsl");
        xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_SoilTestFormats/VariableRateRxReport_SoilTest_Format1.xsl");
        xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_SoilTestFormats/VariableRateRxReport_SoilTest_Format2.xsl");
        xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_SoilTestFormats/VariableRateRxReport_SoilTest_Format3.xsl");
        xslFileResources.Add("VariableRateSummaryReport/VariableRateSummaryReportTemplate.xsl");
        xslFileResources.Add("Master.xsl");
        xslFileResources.Add("ReportComponents/SectionHeader.xsl");
        xslFileResources.Add("ReportComponents/SummaryTable.xsl");
        xslFileResources.Add("VariableRateSummaryReport/VariableRateSummaryHeader.xsl");
        xslFileResources.Add("VariableRateSummaryReport/VariableRateSummaryFooter.xsl");
        xslFileResources.Add("VariableRateSummaryReport/VariableRateSummaryReportNutrientSummary.xsl");
        xslFileResources.Add("VariableRateSummaryReport/VariableRateSummaryReportProductSummary.xsl");
    }

    public override string toXML()
    {
        return SerializeObject(typeof(VariableRateRxSummaryReportXML));
    }
}

[SRDISingleton]
public class VariableRateRxSummaryReportXMLLoader
{
    private readonly VariableRateRxReportXmlLoader _rxLoader;
    private readonly VariableRateSummaryReportXMLLoader _summaryLoader;

    /// <summary>
    /// Both loaders come in through the constructor and are kept for every LoadReport call.
    /// </summary>
    public VariableRateRxSummaryReportXMLLoader(VariableRateRxReportXmlLoader rxLoader, 
                                                VariableRateSummaryReportXMLLoader summaryLoader)
    {
        _rxLoader       = rxLoader;
        _summaryLoader  = summaryLoader;
    }
    
    public async Task<VariableRateRxSummaryReportXML> LoadReport(IFarm farm,
                                                                 IContact contact,
                                                                 List<IVariableRatePrescription> prescriptions,
                                                                 IVariableRateSummaryReport summaryReport,
                                                                 List<IVariableRateSummaryReportField> fieldsOnReport,
                                                                 ISoilTestReportFormat soilTestReportFormat,
                                                                 string reportDate,
                                                                 bool showActuals = false,
                                                                 bool showAnnualActuals = false)
    {
        VariableRateRxSummaryReportXML  combinedReport = new VariableRateRxSummaryReportXML();
        VariableRateRxReportXML         rxReport = new VariableRateRxReportXML();
                                              // The prescription loader fills rxReport in place,
                                              // and it must finish before its temp paths and
                                              // ReportProperties are read below.
                                              await _rxLoader.LoadReport(rxReport, farm, contact, prescriptions, showActuals, showAnnualActuals, soilTestReportFormat, reportDate);

        // Overwriting the temp paths points the combined report at the prescription report's temp
        // directories.
        combinedReport.TempDirectoryPaths = rxReport.TempDirectoryPaths;
        combinedReport.TempDirectoryPath  = rxReport.TempDirectoryPath;

        // The summary loader runs synchronously, after the prescription report is complete.
        VariableRateSummaryReportXML summaryReportXML = _summaryLoader.LoadReport(summaryReport, contact, fieldsOnReport);
        
        //The combined report uses the page footer taken from the summary report
        combinedReport.PageFooter = summaryReportXML.PageFooter;

        //So there's a field for each page, with each prescription for that field knowing its own page.
        //So let's create a list of summary pages with rx data on each page
        List<RxSummaryReportData>   summaryReports = new List<RxSummaryReportData>();
        
        // Matching uses exact, case-sensitive string equality on FieldName. A field with no
        // prescriptions gets an empty list, and a prescription whose field has no summary entry
        // appears on no page. Two summary fields sharing a name both receive the same
        // prescriptions.
        foreach(var fields in summaryReportXML.Fields)
        {
            RxSummaryReportData reportData = new RxSummaryReportData()
            {
                SummaryFields = fields,
                RxProperties = rxReport.ReportProperties.Where(x => x.FieldName == fields.FieldName).ToList()
            };

            summaryReports.Add(reportData);
        }

        // This replaces the empty list the constructor created.
        combinedReport.SummaryReportData = summaryReports;

        return combinedReport;
    }
}
