using CropRecordsPCL.Helper;
using System.Xml.Serialization;

namespace CropRecordsPCL.Models
{
    [XmlType("Report")]
    public class FertilityPlanReportXML : RenraTec.Reports.GenericReport
    {
        // This is will convert the number year into a string for the report and to be compatiable with the current default constructor.
        [XmlIgnore]
        public int CropYearValue;
        /// <summary>
        /// Serialized as text; the empty setter only satisfies XmlSerializer.
        /// </summary>
        public string CropYear { get { return CropYearValue.ToString(); } set { } }

        public FertilityPlanReportHeader ReportHeader { get; set; } = new FertilityPlanReportHeader();
        public FertilityPlanReportFooter ReportFooter { get; set; } = new FertilityPlanReportFooter();
        public string FertilityPlanTitle { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public List<FertilityPlanReportField> Fields { get; set; } = new List<FertilityPlanReportField>();

        [XmlIgnore]
        public double TotalFarmProjectedCost;
        [XmlIgnore]
        public double TotalFarmProjectedAvgCost;
        [XmlIgnore]
        public double TotalPricedAcres;
        [XmlIgnore]
        public double TotalAcres;
        [XmlIgnore]
        public IFertilityPlan fertilityPlan;
        [XmlIgnore]
        public List<CropFertilityPlanBlendTotal> AllBlendTotals = new List<CropFertilityPlanBlendTotal>();
        [XmlIgnore]
        public bool IncludePricing { get; set; }

        // The product blends, their NPKS quantities, and their area totals. Only shown when the fertility plan was computed using products.
        public List<CropFertilityPlanBlendTotal> BlendTotals
        {
            get
            {
                // Blends with no fertilizer are left out, so the list is empty when the plan was
                // not computed from products.
                return AllBlendTotals.Where(t => t.FertilizerCount >= 1).ToList();
            }
            set { }
        }
        // The Fertilizer product name and area total.
        public List<CropFertilityPlanProductTotal> ProductTotals { get; set; } = new List<CropFertilityPlanProductTotal>();
        // Each unique fertility input product with the calculated amount and bulk information for ordering.
        public List<FertilityPlanProductSummaryItem> ProductSummaryItems { get; set; } = new List<FertilityPlanProductSummaryItem>();
        // List of area by unit types and the projected total by area unit type. Report could have multiple unit types matching what is set on the fertility plan.
        public List<CropFertilityPlanAcresTotal> AcreTotals { get; set; } = new List<CropFertilityPlanAcresTotal>();
        // List of crop planting from all the fields on the form.
        public List<CropFertilityPlanCropTotal> CropTotals { get; set; } = new List<CropFertilityPlanCropTotal>();

        // Area uom with plural based on report totals. Determine by the total planted acre uom in CropTotals.
        public string AcresUnit { get; set; } = "acres";
        // Provides the short form that matches the acresUnit.
        public string AcresUnitShort { get; set; } = "ac";

        // The NPKS Unit of Measure is written into the XML, is controlled by a plural Area Unit of Measure from farm setup.
        public string TotalNPKSUnit { get; set; } = CropRecordsPCL.Helper.AcresConverter.AcresUnitToWeightPerArea("acres");

        // The total cost for every field included in the fertility plan.
        public string TotalFarmProjectedCostString { get { return "$ " + $"{TotalFarmProjectedCost:0,0}"; } set { } }

        // Average of every field in the plan. We need to actual total area of every field planted as well as the unpriced area. It may not be a straight average
        // because not every field is priced in the plan.
        public string TotalFarmProjectedAvgCostString
        {
            get
            {
                if (TotalFarmProjectedAvgCost == 0)
                {
                    return string.Empty;
                }
                return $"${TotalFarmProjectedAvgCost:0.00}";
            }
            set { }
        }

        public string TotalFarmProjectedAvgCostPerAreaString
        {
            get
            {
                // Don't show when no pricing.
                if (TotalFarmProjectedAvgCost == 0)
                {
                    return string.Empty;
                }

                // e.g. 18.5 with "ac" gives "$18.50/ac".
                return $"${TotalFarmProjectedAvgCost:0.00}/{AcresUnitShort}";
            }
            set { }
        }

        /// <summary>
        /// Rounded to whole units, e.g. 159.6 gives "160".
        /// </summary>
        public string TotalAcresString { get { return TotalAcres.ToString("0"); } set { } }

        public FertilityPlanReportXML()
        {
            xslFileName = string.Empty;
            ReportName = "FertilityPlanReport";
            // The stylesheet for this report is generated rather than loaded from a fixed
            // resource.
            xslIsGenerated = true;
        }

        public override string toXML()
        {
            return SerializeObject(typeof(FertilityPlanReportXML));
        }
    }
}
