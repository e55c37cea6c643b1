/*
 * Holds one field line of the invoice report with its acreages and companies, serialized as
 * formatted strings in the same way as the farm totals. CompareTo orders lines by farm name, then
 * by field name through StringLogicalComparer, then by consultant company. As a result, lines for
 * the same field stay next to each other.
 */
using CropRecordsPCL.Reports;
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [XmlType("Field")]
    public class CompanyInvoiceReportField : IComparable<CompanyInvoiceReportField>
    {
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        public double gpsAcres;
        /// <summary>
        /// The empty setter keeps the formatted string serializable by XmlSerializer; writes are
        /// ignored, and the value always reflects gpsAcres.
        /// </summary>
        public string GPSAcres { get { return gpsAcres.ToString("0.#"); } set { } }
        public double nominalAcres;
        public string NominalAcres { get { return nominalAcres.ToString("0.#"); } set { } }
        public double scoutingAcres;
        public string ScoutingAcres { get { return scoutingAcres.ToString("0.#"); } set { } }
        public double newVRAcres;
        public string NewVRAcres { get { return newVRAcres.ToString("0.#"); } set { } }
        public double annualVRAcres;
        public string AnnualVRAcres { get { return annualVRAcres.ToString("0.#"); } set { } }
        public string ConsultantCompany { get; set; } = "";
        public string Scouting { get; set; } = "";
        public string ScoutingCompany { get; set; } = "";

        public int CompareTo(CompanyInvoiceReportField other)
        {
            var value = FarmName.CompareTo(other.FarmName);
            if (value != 0)
            {
                return value;
            }

            value = CropRecordsPCL.Helper.StringLogicalComparer.Compare(FieldName, other.FieldName);
            if (value != 0)
            {
                return value;
            }

            // This is the last tiebreak; lines equal on all three keys compare as 0, and List.Sort
            // does not keep their original order.
            return ConsultantCompany.CompareTo(other.ConsultantCompany);
        }
    }
}
