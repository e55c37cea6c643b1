/*
 * Groups invoice field rows under one farm and turns their acre values into farm subtotals and
 * costs. The loader adds rows to Fields and then calls CalculateTotals with the per-acre prices.
 * The string properties only format the numeric fields for the XML output, so they read zero until
 * CalculateTotals has run.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// A farm inside of an admin invoicing report
    /// </summary>
    [XmlType("Farm")]
    public class AdminInvoiceReportFarm : IComparable<AdminInvoiceReportFarm>
    {

        public string FarmName { get; set; } = "";
        public List<AdminInvoiceReportField> Fields { get; set; } = new List<AdminInvoiceReportField>();

        public double farmGPSAcres;
        public double farmNominalAcres;
        public double farmScoutingAcres;
        double farmScoutingAcresCost;
        public double farmNewVRAcres;
        double farmNewVRAcresCost;
        public double farmAnnualVRAcres;
        double farmAnnualVRAcresCost;

        /// <summary>
        /// XmlSerializer writes only public properties that have both a getter and a setter, so the
        /// empty setter lets each formatted value reach the XML and discards any value assigned to
        /// it. "0.#" keeps at most one decimal: 152.36 gives "152.4" and 80.0 gives "80".
        /// </summary>
        public string FarmGPSAcres { get { return farmGPSAcres.ToString("0.#"); } set { } }
        public string FarmNominalAcres { get { return farmNominalAcres.ToString("0.#"); } set { } }
        public string FarmScoutingAcres { get { return farmScoutingAcres.ToString("0.#"); } set { } }
        public string FarmScoutingAcresCost { get { return farmScoutingAcresCost.ToString("$ 0.00"); } set { } }
        public string FarmNewVRAcres { get { return farmNewVRAcres.ToString("0.#"); } set { } }
        public string FarmNewVRAcresCost { get { return farmNewVRAcresCost.ToString("$ 0.00"); } set { } }
        public string FarmAnnualVRAcres { get { return farmAnnualVRAcres.ToString("0.#"); } set { } }
        public string FarmAnnualVRAcresCost { get { return farmAnnualVRAcresCost.ToString("$ 0.00"); } set { } }

        public void CalculateTotals(double scoutingAcresPrice, double newVRAcresPrice, double annualVRAcresPrice)
        {
            farmScoutingAcres = Fields.Select(x => x.scoutingAcres).Sum();
            farmScoutingAcresCost = farmScoutingAcres * scoutingAcresPrice;
            farmNewVRAcres = Fields.Select(x => x.newVRAcres).Sum();
            farmNewVRAcresCost = farmNewVRAcres * newVRAcresPrice;
            farmAnnualVRAcres = Fields.Select(x => x.annualVRAcres).Sum();
            farmAnnualVRAcresCost = farmAnnualVRAcres * annualVRAcresPrice;
            // Grouping on farm, field and acre value counts a field only once when several rows
            // repeat it with the same acres, for example under two consultant companies. Two rows
            // of field North at 80 nominal acres add 80, not 160, while rows with different acre
            // values are each counted.
            farmNominalAcres = Fields.GroupBy(x => new { x.FarmName, x.FieldName, x.nominalAcres }).Distinct().Select(y => y.Key.nominalAcres).Sum();
            farmGPSAcres = Fields.GroupBy(x => new { x.FarmName, x.FieldName, x.gpsAcres }).Distinct().Select(y => y.Key.gpsAcres).Sum();

        }

        public int CompareTo(AdminInvoiceReportFarm other)
        {
            return FarmName.CompareTo(other.FarmName);
        }

    }
}
