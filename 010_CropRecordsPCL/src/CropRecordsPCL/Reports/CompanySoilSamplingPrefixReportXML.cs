/*
 * Defines the soil sampling prefix report, which lists each farm with its soil test prefix in one
 * of two layouts. The constructor picks the report name, title and main XSL from reportType, then
 * adds the shared master, header and footer XSL resources. LoadReport sets the temporary paths,
 * loads the header and footer, and appends one row per farm in the order given. XmlSerializer
 * requires the parameterless constructor, which sets no title or XSL.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    [XmlType("Report")]

    public class CompanySoilSamplingPrefixReportXML : GenericReport
    {
        public CR_Report_Header ReportHeader { get; set; } = new CR_Report_Header();
        public CR_Page_Footer PageFooter { get; set; } = new CR_Page_Footer();
        readonly string reportTitle;
        public System.Collections.Generic.List<CompanySoilSamplingPrefixReportFarm> Farms { get; set; } = new System.Collections.Generic.List<CompanySoilSamplingPrefixReportFarm>();

        public CompanySoilSamplingPrefixReportXML(string reportType)
        {
            // Only the exact string "FarmPrefix" selects the farm-then-prefix layout; any other
            // value, including null, selects the prefix-then-farm layout.
            if (reportType == "FarmPrefix")
            {
                xslFileName = "";
                ReportName = "CompanyFarmSoilSamplingPrefixReport";
                reportTitle = "Farm-Soil Sampling Prefix Report";
                xslFileResources.Add("CompanySoilSamplingPrefixReport/CompanyFarmSoilSamplingPrefixReport.xsl");
            }
            else
            {
                xslFileName = "";
                ReportName = "CompanySoilSamplingPrefixReportFarm";
                reportTitle = "Soil Sampling Prefix-Farm Report";
                xslFileResources.Add("CompanySoilSamplingPrefixReport/CompanySoilSamplingPrefixFarmReport.xsl");
            }
            xslFileResources.Add("Master.xsl");
            xslFileResources.Add("Header.xsl");
            xslFileResources.Add("Footer.xsl");
            xslIsGenerated = false;
        }

        public CompanySoilSamplingPrefixReportXML() { }

        public void LoadReport(ITempDirectoryPaths tempDirectoryPaths, IContact contact, ICompany company, System.Linq.IOrderedEnumerable<ServerSync_GetSoilTestSampleNamesForAllFarmsResult_Farm_V1> farms, ReportsHelper reportsHelper)
        {
            // Assigned before LoadHeaderAndFooter, which passes TempDirectoryPath to the header.
            TempDirectoryPaths = tempDirectoryPaths;

            LoadHeaderAndFooter(contact, company, reportsHelper);
            // Farms are added in the caller's order with no sorting here, and rows are appended to
            // any already present.
            foreach (var farm in farms)
            {
                CompanySoilSamplingPrefixReportFarm thisFarm = new CompanySoilSamplingPrefixReportFarm();
                thisFarm.Load(farm);
                Farms.Add(thisFarm);
            }
        }

        private void LoadHeaderAndFooter(IContact contact, ICompany company, ReportsHelper reportsHelper)
        {
            var date = DateTime.Now.ToLongDateString();
            // reportTitle comes from the reportType constructor; after the parameterless
            // constructor it is null.
            ReportHeader.Load(contact, date, reportTitle, company.CompanyName, TempDirectoryPath, reportsHelper);
            PageFooter.Load(contact, date);
        }


        public override string toXML()
        {
            return SerializeObject(typeof(CompanySoilSamplingPrefixReportXML));
        }
    }
}
