/*
 * Defines the root object of the invoice report, serialized to XML and rendered through the
 * CompanyInvoiceReport XSL resource. It holds the farm list, the three per-acre prices and the
 * report-wide totals. Each value is exposed as a formatted string property with an empty setter,
 * so XmlSerializer includes it. AllFields is private and therefore not written to the XML. toXML
 * serializes the object under its own type through the base class helper.
 */
#region Using
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using System.Collections.Generic;
using System.Xml.Serialization;
using RenraTec.Reports;
#endregion

namespace CropRecordsPCL.Reports
{
    [XmlType("Report")]

    public class CompanyInvoiceReportXML : GenericReport
    {
        private List<CompanyInvoiceReportField> AllFields { get; set; } = [];
        public List<CompanyInvoiceReportFarm> Farms { get; set; } = [];
        readonly double scoutingAcresPrice;
        /// <summary>
        /// The custom format "0.00 $/ac" writes 2.5 as "2.50 $/ac"; the dollar sign and the unit
        /// are literal text.
        /// </summary>
        public string ScoutingAcresPrice { get { return scoutingAcresPrice.ToString("0.00 $/ac"); } set { } }
        readonly double newVRAcresPrice;
        public string NewVRAcresPrice { get { return newVRAcresPrice.ToString("0.00 $/ac"); } set { } }
        readonly double annualVRAcresPrice;
        public string AnnualVRAcresPrice { get { return annualVRAcresPrice.ToString("0.00 $/ac"); } set { } }
        readonly double totalAcresGPS;
        /// <summary>
        /// "0.#" rounds to one decimal place and drops a trailing zero.
        /// </summary>
        public string TotalAcresGPS { get { return totalAcresGPS.ToString("0.#"); } set { } }
        readonly double totalAcresNominal;
        public string TotalAcresNominal { get { return totalAcresNominal.ToString("0.#"); } set { } }
        readonly double totalScoutingAcres;
        public string TotalScoutingAcres { get { return totalScoutingAcres.ToString("0.#"); } set { } }
        readonly double totalScoutingAcresCost;
        public string TotalScoutingAcresCost { get { return totalScoutingAcresCost.ToString("$ 0.00"); } set { } }
        readonly double totalNewVRAcres;
        public string TotalNewVRAcres { get { return totalNewVRAcres.ToString("0.#"); } set { } }
        readonly double totalNewVRAcresCost;
        public string TotalNewVRAcresCost { get { return totalNewVRAcresCost.ToString("$ 0.00"); } set { } }
        readonly double totalAnnualVRAcres;
        public string TotalAnnualVRAcres { get { return totalAnnualVRAcres.ToString("0.#"); } set { } }
        readonly double totalAnnualVRAcresCost;
        public string TotalAnnualVRAcresCost { get { return totalAnnualVRAcresCost.ToString("$ 0.00"); } set { } }
        public CR_Report_Header ReportHeader { get; set; } = new CR_Report_Header();
        public CR_Page_Footer PageFooter { get; set; } = new CR_Page_Footer();

        /// <summary>
        /// Marks the XSL as a bundled resource rather than a generated one, with no external XSL
        /// file name.
        /// </summary>
        public CompanyInvoiceReportXML()
        {
            xslFileName = "";
            ReportName = "CompanyInvoiceReport";
            xslIsGenerated = false;
            xslFileResources.Add("CompanyInvoiceReport/CompanyInvoiceReport.xsl");
        }

        public override string toXML()
        {
            return SerializeObject(typeof(CompanyInvoiceReportXML));
        }
    }
}
