/*
 * Acts as the serializable root of the invoicing report. It keeps the per-acre prices and
 * report-wide totals as XmlIgnore doubles and exposes them as formatted strings, along with the
 * header, the footer and the Farms hierarchy. AdminInvoiceReportLoader fills every value. toXML
 * produces the nested farm and field XML, while ToCSV writes the flat, sorted AllFields list as a
 * spreadsheet with totals, prices and costs beneath it.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using RenraTec.CSV;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    [XmlType("Report")]
    public class AdminInvoiceReportXML: GenericReport
    {
        private MELLAREXServerConnection _serverConnection;

        /// <summary>
        /// XmlIgnore keeps these raw doubles out of the XML, so only the formatted string
        /// properties below are written.
        /// </summary>
        [XmlIgnore]
        public double scoutingAcresPrice = 0;
        [XmlIgnore]
        public double newVRAcresPrice = 0;
        [XmlIgnore]
        public double annualVRAcresPrice = 0;

        [XmlIgnore]
        public double totalAcresGPS = 0;
        [XmlIgnore]
        public double totalAcresNominal = 0;
        [XmlIgnore]
        public double totalScoutingAcres = 0;
        [XmlIgnore]
        public double totalScoutingAcresCost = 0;
        [XmlIgnore]
        public double totalNewVRAcres = 0;
        [XmlIgnore]
        public double totalNewVRAcresCost = 0;
        [XmlIgnore]
        public double totalAnnualVRAcres = 0;
        [XmlIgnore]
        public double totalAnnualVRAcresCost = 0;

        /// <summary>
        /// In this custom format "$/ac" is copied as literal text, so 4.5 becomes "4.50 $/ac".
        /// </summary>
        public string ScoutingAcresPrice { get { return scoutingAcresPrice.ToString("0.00 $/ac"); } set { } }
        public string NewVRAcresPrice { get { return newVRAcresPrice.ToString("0.00 $/ac"); } set { } }
        public string AnnualVRAcresPrice { get { return annualVRAcresPrice.ToString("0.00 $/ac"); } set { } }

        public string TotalAcresGPS { get { return totalAcresGPS.ToString("0.#"); } set { } }
        public string TotalAcresNominal { get { return totalAcresNominal.ToString("0.#"); } set { } }
        public string TotalScoutingAcres { get { return totalScoutingAcres.ToString("0.#"); } set { } }
        /// <summary>
        /// Costs use the "$ 0.00" format, so 1234.5 becomes "$ 1234.50" with no thousands
        /// separator.
        /// </summary>
        public string TotalScoutingAcresCost { get { return totalScoutingAcresCost.ToString("$ 0.00"); } set { } }
        public string TotalNewVRAcres { get { return totalNewVRAcres.ToString("0.#"); } set { } }
        public string TotalNewVRAcresCost { get { return totalNewVRAcresCost.ToString("$ 0.00"); } set { } }
        public string TotalAnnualVRAcres { get { return totalAnnualVRAcres.ToString("0.#"); } set { } }
        public string TotalAnnualVRAcresCost { get { return totalAnnualVRAcresCost.ToString("$ 0.00"); } set { } }

        public CR_Report_Header ReportHeader { get; set; } = new CR_Report_Header();
        public CR_Page_Footer PageFooter { get; set; } = new CR_Page_Footer();

        /// <summary>
        /// AllFields is get-only and marked XmlIgnore, so this flat row list feeds only the CSV.
        /// The XML carries the same rows through Farms.
        /// </summary>
        [XmlIgnore]
        public List<AdminInvoiceReportField> AllFields { get; } = new List<AdminInvoiceReportField>();
        public List<AdminInvoiceReportFarm> Farms { get; set; } = new List<AdminInvoiceReportFarm>();

        public AdminInvoiceReportXML()
        {
            // The stylesheet comes from the embedded resource added below rather than from a file
            // name, and it is not generated.
            xslFileName = "";//ie, AdjacentCropsReport.xsl

            this.ReportName = "AdminInvoiceReport";
            this.xslIsGenerated = false;
            xslFileResources.Add("AdminInvoiceReport/AdminInvoiceReport.xsl");
        }

        public override string toXML()
        {
            return this.SerializeObject(typeof(AdminInvoiceReportXML));
        }

        /// <summary>
        /// Every data and summary row has eight columns matching the title row, so totals, prices
        /// and costs line up under the acre columns they belong to. For example, a scouting total
        /// of 200 acres at 1.50 gives a price cell of "1.50 $/ac" and a cost cell of "$ 300.00" in
        /// the sixth column.
        /// </summary>
        public CRCSV ToCSV()
        {
            var csv = new CRCSV();

            var headerRow = new List<string>() { "CropRecords Invoicing" };
            csv.AddRow(headerRow);

            var dateRow = new List<string> { "Date Range", this.ReportHeader.Title2 };
            csv.AddRow(dateRow);

            var titleRow = new List<string>
            {
                "Farm Name", "Field Name", "GPS Acres",
                "Nominal Acres", "Consultant Company", "Scouting Acres",
                "New VR Acres", "Annual VR Acres"
            };
            csv.AddRow(titleRow);


            foreach (var field in this.AllFields)
            {
                var detailRow = new List<string>
                {
                    field.FarmName, field.FieldName, field.GPSAcres,
                    field.NominalAcres, field.ConsultantCompany, field.ScoutingAcres,
                    field.NewVRAcres, field.AnnualVRAcres
                };
                csv.AddRow(detailRow);
            }

            // Acre totals sit under their own columns, and the consultant column stays blank.
            var totalRow = new List<string>
            {
                "", "", this.TotalAcresGPS.ToString(),
                this.TotalAcresNominal.ToString(), "", this.TotalScoutingAcres.ToString(),
                this.TotalNewVRAcres.ToString(), this.TotalAnnualVRAcres.ToString()
            };
            csv.AddRow(totalRow);

            var priceRow = new List<string>
            {
                "", "", "",
                "", "", ScoutingAcresPrice,
                NewVRAcresPrice, AnnualVRAcresPrice
            };
            csv.AddRow(priceRow);

            // "total" sits in the consultant column and labels the three cost cells to its right.
            var totalsRow = new List<string>
            {
                "", "", "",
                "", "total", TotalScoutingAcresCost,
                TotalNewVRAcresCost, TotalAnnualVRAcresCost
            };
            csv.AddRow(totalsRow);


            return csv;

        }


    }
}
