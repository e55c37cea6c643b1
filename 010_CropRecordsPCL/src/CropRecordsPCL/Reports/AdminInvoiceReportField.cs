/*
 * Holds one invoice row: a field's acres billed to one consultant company, kept as raw doubles
 * with string properties that format them for the XML output. CompareTo orders rows by farm name,
 * then by field name through StringLogicalComparer, then by consultant company, and List.Sort uses
 * that order to arrange the report's rows.
 */
using CropRecordsPCL.Helper;
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [XmlType("Field")]
    public class AdminInvoiceReportField : IComparable<AdminInvoiceReportField>
    {
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string ConsultantCompany { get; set; } = "";
        public string Scouting { get; set; } = "";
        public string ScoutingCompany { get; set; } = "";

        public double gpsAcres;
        public double nominalAcres;
        public double scoutingAcres;
        public double newVRAcres;
        public double annualVRAcres;

        /// <summary>
        /// The empty setters let XmlSerializer include these read-only formatted values. "0.#"
        /// rounds to one decimal and drops a trailing zero.
        /// </summary>
        public string GPSAcres { get { return gpsAcres.ToString("0.#"); } set { } }
        public string NominalAcres { get { return nominalAcres.ToString("0.#"); } set { } }
        public string ScoutingAcres { get { return scoutingAcres.ToString("0.#"); } set { } }
        public string NewVRAcres { get { return newVRAcres.ToString("0.#"); } set { } }
        public string AnnualVRAcres { get { return annualVRAcres.ToString("0.#"); } set { } }

        public int CompareTo(AdminInvoiceReportField other)
        {
            int farmComparison = this.FarmName.CompareTo(other.FarmName);
            if (farmComparison != 0)
            {
                return farmComparison;
            }
            int fieldComparison = StringLogicalComparer.Compare(this.FieldName, other.FieldName);
            if (fieldComparison != 0)
            {
                return fieldComparison;
            }
            return this.ConsultantCompany.CompareTo(other.ConsultantCompany);
        }
    }
}
