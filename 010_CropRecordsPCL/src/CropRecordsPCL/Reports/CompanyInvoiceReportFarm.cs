/*
 * Aggregates the invoice fields of one farm and exposes the totals as formatted strings for XML
 * serialization. CalculateTotals sums scouting, new VR and annual VR acres across Fields and
 * multiplies each sum by its price. Nominal and GPS acres are summed once per distinct field. The
 * totals are current only after CalculateTotals has run on the filled Fields list, and CompareTo
 * orders farms by FarmName.
 */
using CropRecordsPCL.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [XmlType("Farm")]
    public class CompanyInvoiceReportFarm : IComparable<CompanyInvoiceReportFarm>
    {
        public string FarmName { get; set; } = "";
        public double farmGPSAcres;
        /// <summary>
        /// XmlSerializer writes only public properties that have a setter, so the empty setter lets
        /// this formatted value appear in the XML while assigned values are dropped. "0.#" turns
        /// 12.34 into "12.3" and 12.0 into "12".
        /// </summary>
        public string FarmGPSAcres { get { return farmGPSAcres.ToString("0.#"); } set { } }
        public double farmNominalAcres;
        public string FarmNominalAcres { get { return farmNominalAcres.ToString("0.#"); } set { } }
        public double farmScoutingAcres;
        public string FarmScoutingAcres { get { return farmScoutingAcres.ToString("0.#"); } set { } }
        double farmScoutingAcresCost;
        /// <summary>
        /// "$ 0.00" renders 5 as "$ 5.00".
        /// </summary>
        public string FarmScoutingAcresCost { get { return farmScoutingAcresCost.ToString("$ 0.00"); } set { } }

        public double farmNewVRAcres;
        public string FarmNewVRAcres { get { return farmNewVRAcres.ToString("0.#"); } set { } }
        double farmNewVRAcresCost;
        public string FarmNewVRAcresCost { get { return farmNewVRAcresCost.ToString("$ 0.00"); } set { } }

        public double farmAnnualVRAcres;
        public string FarmAnnualVRAcres { get { return farmAnnualVRAcres.ToString("0.#"); } set { } }
        double farmAnnualVRAcresCost;
        public string FarmAnnualVRAcresCost { get { return farmAnnualVRAcresCost.ToString("$ 0.00"); } set { } }

        public List<CompanyInvoiceReportField> Fields { get; set; } = new List<CompanyInvoiceReportField>();

        public void CalculateTotals(double scoutingAcresPrice, double newVRAcresPrice, double annualVRAcresPrice)
        {
            farmScoutingAcres = Fields.Select(x => x.scoutingAcres).Sum();
            farmScoutingAcresCost = farmScoutingAcres * scoutingAcresPrice;
            farmNewVRAcres = Fields.Select(x => x.newVRAcres).Sum();
            farmNewVRAcresCost = farmNewVRAcres * newVRAcresPrice;
            farmAnnualVRAcres = Fields.Select(x => x.annualVRAcres).Sum();
            farmAnnualVRAcresCost = farmAnnualVRAcres * annualVRAcresPrice;

            // Grouping by farm, field and acres and summing each key once means a field listed
            // twice, for example under two consultant companies at 40 nominal acres each, adds 40
            // rather than 80.
            farmNominalAcres = Fields.GroupBy(x => new { x.FarmName, x.FieldName, x.nominalAcres}).Distinct().Select(y => y.Key.nominalAcres).Sum();
            farmGPSAcres = Fields.GroupBy(x => new { x.FarmName, x.FieldName, x.gpsAcres }).Distinct().Select(y => y.Key.gpsAcres).Sum();
        }

        public int CompareTo(CompanyInvoiceReportFarm other)
        {
            // Orders farms by name only, using culture-sensitive string comparison.
            return FarmName.CompareTo(other.FarmName);
        }
    }
}
