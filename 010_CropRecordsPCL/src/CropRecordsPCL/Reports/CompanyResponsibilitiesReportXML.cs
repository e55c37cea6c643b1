/*
 * Defines the root object of the responsibilities report, serialized to XML for the
 * CompanyResponsibilitiesReport XSL and convertible to CSV. Operations holds the column headings
 * and Farms holds the rows, each carrying its own operation entries. SeasonDisplay is computed
 * from Season through Periods.SeasonYearToDisplay. It has an empty setter so the serializer
 * includes it.
 */
#region Using
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using static CropRecordsPCL.SwatConstants;
using System.Xml.Serialization;
using RenraTec.CSV;
using RenraTec.Reports;

#endregion

namespace CropRecordsPCL.Reports
{
    [XmlType("Report")]

    public class CompanyResponsibilitiesReportXML : GenericReport
    {
        public CR_Report_Header ReportHeader { get; set; } = new CR_Report_Header();
        public CR_Page_Footer PageFooter { get; set; } = new CR_Page_Footer();

        public string Season { get; set; } = "";
        public string SeasonDisplay { get { return Periods.SeasonYearToDisplay(Season); } set { } }

        public System.Collections.Generic.List<CompanyFarmResponsibilitiesReportOperation> Operations { get; set; } = new System.Collections.Generic.List<CompanyFarmResponsibilitiesReportOperation>();
        public System.Collections.Generic.List<CompanyFarmResponsibilitiesReportFarm> Farms { get; set; } = new System.Collections.Generic.List<CompanyFarmResponsibilitiesReportFarm>();

        public CompanyResponsibilitiesReportXML()
        {
            xslFileName = "";
            ReportName = "CompanyResponsibilitiesReport";
            xslIsGenerated = false;
            xslFileResources.Add("CompanyResponsibilitiesReport/CompanyResponsibilitiesReport.xsl");
        }

        public override string toXML()
        {
            return SerializeObject(typeof(CompanyResponsibilitiesReportXML));
        }

        /// <summary>
        /// Builds a CSV whose first column is the farm name and whose remaining columns are
        /// operation names. Each row writes its operations' Tag values, which for farm rows hold
        /// the joined names of the people responsible. Cells are matched to headings by position
        /// only, so a row's cells line up only when its operations follow the heading order.
        /// </summary>
        public CRCSV ToCSV()
        {
            CRCSV crcsv = new CRCSV();
            var heading = new System.Collections.Generic.List<string>() { "Farm" };
            foreach (var o in Operations)
            {
                heading.Add(o.OperationName);
            }
            crcsv.AddHeadings(heading);

            foreach (var f in Farms)
            {
                var row = new System.Collections.Generic.List<string>() { f.FarmName };
                foreach (var o in f.Operations)
                {
                    row.Add(o.Tag);
                }
                crcsv.AddRow(row);
            }
            return crcsv;
        }
    }
}
