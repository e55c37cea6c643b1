/*
 * Accumulates acreage per crop and variety pair, then reports it as a grand total or as summary
 * tables grouped by plant group, crop group, canola category or lentil category. SetFarmAcresUnit
 * must be called before AddAcres, because each amount is compared with that unit and converted
 * into it when added; changing the unit later does not reconvert earlier totals. Each new pair is
 * looked up once in the two repositories, and its group and category labels are fixed when its
 * CropReportTotalAcres_Crop is built. The summary methods only read the shared cropTotals list.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// Both repositories are dereferenced the first time AddAcres meets a new crop and variety
    /// pair, so they must be supplied whenever AddAcres is used.
    /// </summary>
    [SRDITransient]
    public class CropReportTotalAcres
    {
        // ---- constructor ----

        public CropReportTotalAcres(ICropRepository? cropRepository, ICropVarietyRepository? cropVarietyRepository)
        {
            _cropRepository = cropRepository;
            _cropVarietyRepository = cropVarietyRepository;
            cropTotals = [];
            _farmAcresUnit = "";
        }

        // ---- private data ----

        private ICropRepository? _cropRepository;
        private ICropVarietyRepository? _cropVarietyRepository;

        /// <summary>
        /// Holds one entry per distinct CropID and CropVarietyID pair; AddAcres searches before
        /// adding, which keeps duplicates out.
        /// </summary>
        private readonly List<CropReportTotalAcres_Crop> cropTotals; // use List Collection
        private string _farmAcresUnit;


        // ---- methods ----

        public void SetFarmAcresUnit(string farmAcresUnit)
        {
            _farmAcresUnit = farmAcresUnit;
        }

        /// <summary>
        /// Adds one field's acreage to the entry for its crop and variety, creating the entry on
        /// first sight. For example, two calls for the same pair with 40 and 60 nominal acres in
        /// the farm unit leave one entry with AcresNominal 100.
        /// </summary>
        public void AddAcres(Guid cropID, Guid cropVarietyID, double acresNominal, double acresGPS, string fieldAcresUnit)
        {
            CropReportTotalAcres_Crop? thisCrop = cropTotals.FirstOrDefault(t => t.CropID == cropID && t.CropVarietyID == cropVarietyID);
            if (thisCrop == null)
            {
                ICrop? crop = _cropRepository!.GetByID(cropID);
                ICropVariety? cropVariety = _cropVarietyRepository!.GetByID(cropVarietyID);

                thisCrop = new CropReportTotalAcres_Crop(crop!, cropVariety!);
                // The entry constructor leaves CropVarietyID unset, so without this line the
                // lookup above would not match a non-empty variety ID on later calls, and each
                // call would add a new entry.
                thisCrop.CropVarietyID = cropVarietyID;
                cropTotals.Add(thisCrop);
            }

            if (thisCrop != null)
            {
                // Units are compared as exact, case-sensitive strings; any difference sends both
                // amounts through AcresConverter into the farm unit.
                if (fieldAcresUnit == _farmAcresUnit) // no need to convert
                {
                    thisCrop.AddAcres(acresNominal, acresGPS);
                }
                else
                {
                    double acresNominal2 = AcresConverter.ConvertUnits(acresNominal, fieldAcresUnit, _farmAcresUnit);
                    double acresGPS2 = AcresConverter.ConvertUnits(acresGPS, fieldAcresUnit, _farmAcresUnit);
                    thisCrop.AddAcres(acresNominal2, acresGPS2);
                }
            }

        }

        /// <summary>
        /// Sums every entry regardless of group; with no entries it returns zero for both amounts
        /// under the label "total".
        /// </summary>
        public CropReportAcres GetTotalAcres()
        {
            double acresNominal = cropTotals.Sum(t => t.AcresNominal);
            double acresGPS = cropTotals.Sum(t => t.AcresGPS);
            return new CropReportAcres("total", acresNominal, acresGPS);
        }




        /// <summary>
        /// Builds one row per distinct plant group, each summing the nominal and GPS acres of that
        /// group's entries. For example, entries Wheat (Cereal, 40), Barley (Cereal, 60) and Peas
        /// (Pulse, 30) give the rows Cereal 100 and Pulse 30.
        /// </summary>
        public CropReportAcresSummaryTable GetPlantGroupSummary()
        {
            CropReportAcresSummaryTable summaryTable = new CropReportAcresSummaryTable();
            summaryTable.Description = "Plant Group Summary";

            List<string> plantGroups = cropTotals.Select(o => o.PlantGroup).Distinct().ToList();
            foreach (string plantGroup in plantGroups)
            {
                List<CropReportTotalAcres_Crop> cropSelections = cropTotals.Where(t => t.PlantGroup == plantGroup).ToList();
                double acresNominal = cropSelections.Sum(t => t.AcresNominal);
                double acresGPS = cropSelections.Sum(t => t.AcresGPS);
                summaryTable.Rows.Add(new CropReportAcres(plantGroup, acresNominal, acresGPS));
            }
            return summaryTable;
        }

        /// <summary>
        /// Groups the same way as the plant group summary but keys on CropGroup; blank groups
        /// appear as "Other" because the entry constructor substitutes that label.
        /// </summary>
        public CropReportAcresSummaryTable GetCropGroupSummary()
        {
            CropReportAcresSummaryTable summaryTable = new CropReportAcresSummaryTable();
            summaryTable.Description = "Crop Group Summary";

            List<string> cropGroups = cropTotals.Select(o => o.CropGroup).Distinct().ToList();
            foreach (string cropGroup in cropGroups)
            {
                List<CropReportTotalAcres_Crop> cropSelections = cropTotals.Where(t => t.CropGroup == cropGroup).ToList();
                double acresNominal = cropSelections.Sum(t => t.AcresNominal);
                double acresGPS = cropSelections.Sum(t => t.AcresGPS);
                summaryTable.Rows.Add(new CropReportAcres(cropGroup, acresNominal, acresGPS));
            }
            return summaryTable;
        }


        public CropReportAcresSummaryTable GetCanolaSummary()
        {
            CropReportAcresSummaryTable summaryTable = new CropReportAcresSummaryTable();
            summaryTable.Description = "Canola Summary";

            // Only entries whose crop group is exactly "Canola" count; with none, the table comes
            // back with its description and no rows.
            List<CropReportTotalAcres_Crop> canolaSelections = cropTotals.Where(t => t.CropGroup == "Canola").ToList();
            List<string> canolaCategories = canolaSelections.Select(o => o.CanolaCategory).Distinct().ToList();
            foreach (string canolaCategory in canolaCategories)
            {
                List<CropReportTotalAcres_Crop> cropSelections = canolaSelections.Where(t => t.CanolaCategory == canolaCategory).ToList();
                double acresNominal = cropSelections.Sum(t => t.AcresNominal);
                double acresGPS = cropSelections.Sum(t => t.AcresGPS);
                summaryTable.Rows.Add(new CropReportAcres(canolaCategory, acresNominal, acresGPS));
            }
            return summaryTable;
        }

        public CropReportAcresSummaryTable GetLentilsSummary()
        {
            CropReportAcresSummaryTable summaryTable = new CropReportAcresSummaryTable();
            summaryTable.Description = "Lentils Summary";

            List<CropReportTotalAcres_Crop> lentilSelections = cropTotals.Where(t => t.CropGroup == "Lentils").ToList();
            // Only entries in the "Lentils" crop group count, grouped by the category derived from
            // the variety name when each entry was built; with none, the table has no rows.
            List<string> lentilCategories = lentilSelections.Select(o => o.LentilsCategory).Distinct().ToList();
            foreach (string lentilCategory in lentilCategories)
            {
                List<CropReportTotalAcres_Crop> cropSelections = lentilSelections.Where(t => t.LentilsCategory == lentilCategory).ToList();
                double acresNominal = cropSelections.Sum(t => t.AcresNominal);
                double acresGPS = cropSelections.Sum(t => t.AcresGPS);
                summaryTable.Rows.Add(new CropReportAcres(lentilCategory, acresNominal, acresGPS));
            }
            return summaryTable;
        }


    }


    /// <summary>
    /// Accumulator for one crop and variety pair: the labels used for grouping plus running nominal
    /// and GPS totals in the farm unit.
    /// </summary>
    public class CropReportTotalAcres_Crop
    {
        public Guid CropID = Guid.Empty;
        public Guid CropVarietyID = Guid.Empty;
        public string CropName = "";
        public string CropVarietyName = "";
        public string CropGroup = "";
        public string PlantGroup = "";
        public string LentilsCategory = "";
        public string CanolaCategory = "";
        public double AcresNominal;
        public double AcresGPS;

        public CropReportTotalAcres_Crop(ICrop crop, ICropVariety cropVariety)
        {
            CropID = crop.CropID;
            CropName = crop.CropName;
            CropVarietyName = cropVariety.Description;

            // An empty group is replaced by "Other", so such entries still land in a named summary
            // row.
            CropGroup = (crop.CropGroup == "") ? "Other" : crop.CropGroup;
            PlantGroup = (crop.PlantGroup == "") ? "Other" : crop.PlantGroup;

            // Categories are derived from the substituted CropGroup, so only crops whose group is
            // exactly "Lentils" or "Canola" get one; every other entry keeps an empty category.
            LentilsCategory = (CropGroup == "Lentils") ? GetLentilsCategory(CropVarietyName) : "";
            CanolaCategory = (CropGroup == "Canola") ? GetCanolaCategory(CropName) : "";

            AcresNominal = 0.0;
            AcresGPS = 0.0;
        }

        /// <summary>
        /// Adds the amounts as given, because CropReportTotalAcres.AddAcres has already done any
        /// unit conversion.
        /// </summary>
        public void AddAcres(double acresNominal, double acresGPS)
        {
            AcresNominal += acresNominal;
            AcresGPS += acresGPS;
        }

        private string GetLentilsCategory(string cropVarietyName)
        {
            // Stays "Other" when no rule matches. The checks are case-sensitive and the first
            // match wins, so a variety named "Example LR" ends with "LR" and becomes Large Red,
            // while "Lg Grn" counts only as an exact name.
            string lentilCategory = "Other";
            // Suffix order matters: "ESG" is tested before "SG" and "ESR" before "SR", so "XESG"
            // maps to Extra Small Green and "XESR" to Extra Small Red.
            if (cropVarietyName.EndsWith("ESG")) { lentilCategory = "Extra Small Green"; }
            else if (cropVarietyName.EndsWith("ESR")) { lentilCategory = "Extra Small Red"; }
            else if (cropVarietyName.EndsWith("LG")) { lentilCategory = "Large Green"; }
            else if (cropVarietyName.EndsWith("MG")) { lentilCategory = "Medium Green"; }
            else if (cropVarietyName.EndsWith("SR")) { lentilCategory = "Small Red"; }
            else if (cropVarietyName.EndsWith("FG")) { lentilCategory = "French Green"; }
            else if (cropVarietyName.EndsWith("SG")) { lentilCategory = "Small Green"; }
            else if (cropVarietyName.EndsWith("LR")) { lentilCategory = "Large Red"; }
            else if (cropVarietyName.EndsWith("GC")) { lentilCategory = "Green Cotyledon"; }
            else if (cropVarietyName.EndsWith("SB")) { lentilCategory = "Spanish Brown"; }
            else if (cropVarietyName == "Lg Grn") { lentilCategory = "Large Green"; }
            else if (cropVarietyName.EndsWith("Red")) { lentilCategory = "Small Red"; }
            else if (cropVarietyName.EndsWith("Sml Grn")) { lentilCategory = "Small Green"; }
            return lentilCategory;

        }

        private string GetCanolaCategory(string cropName)
        {
            string canolaCategory = "Other";
            // Contains matches anywhere in the name, tested in the order RR, Liberty, Clearfield;
            // for example, "Canola-Liberty Hybrid" gives "LL", and a name matching none gives
            // "Other".
            if (cropName.Contains("Canola-RR")) { canolaCategory = "RR"; }
            else if (cropName.Contains("Canola-Liberty")) { canolaCategory = "LL"; }
            else if (cropName.Contains("Canola-Clearfield")) { canolaCategory = "CL"; }
            return canolaCategory;
        }



    }
}
