/*
 * Builds the XML data behind the field history report, with one page for each field that an
 * IFieldHistoryReport lists. Each page carries the consultant header and footer, field acreage, an
 * optional weed rating and map, the crop plantings with their yields, and the herbicides sprayed
 * up to the report date. FieldHistoryReportLoader.LoadReport creates the FieldHistoryReportXML,
 * gives it the temp directory paths, then calls LoadReportPage once per field. LoadReportPage
 * fills the page values directly and hands crop rows and herbicide rows to GetCropInfo and
 * GetHerbicideHistory. The XmlElement and XmlArray names on the data classes fix the element names
 * in the output, so renaming one changes the XML the report works from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;
using CropRecordsPCL.Models.Spraying.FieldOperationProduct;
using CropRecordsPCL.Helper;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{

    /// <summary>
    /// Serialized as a ReportPage element holding one field's header, footer, acreage, weed rating,
    /// map path and the two repeating lists. Every string defaults to empty, so an unset value is
    /// written as an empty element rather than left out.
    /// </summary>
    [XmlType("ReportPage")]
    public class FieldHistoryReportPage
    {
        [XmlElement(ElementName = "Header")]
        public FieldHistoryReportHeader Header { get; set; } = new FieldHistoryReportHeader();
        [XmlElement(ElementName = "Footer")]
        public FieldHistoryReportFooter Footer{ get; set; } = new FieldHistoryReportFooter();
        [XmlElement(ElementName = "Acres")]
        public string Acres { get; set; } = "";
        [XmlElement(ElementName = "AcresGPS")]
        public string AcresGPS { get; set; } = "";
        [XmlElement(ElementName = "AcresUnitHeading")]
        public string AcresUnitHeading { get; set; } = "";
        [XmlElement(ElementName = "WeedRating")]
        public string WeedRating { get; set; } = "";
        [XmlElement(ElementName = "LandLocation")]
        public string LandLocation { get; set; } = "";
        [XmlElement(ElementName = "FieldMapPath")]
        public string FieldMapPath { get; set; } = "";
        /// <summary>
        /// Written as a CropPlantings wrapper with one CropPlanting child per entry, filled by
        /// GetCropInfo in the order the field repository returns plantings.
        /// </summary>
        [XmlArray(ElementName = "CropPlantings"), XmlArrayItem(ElementName = "CropPlanting")]
        public List<FieldHistoryReportCropPlanting> CropPlantings { get; set; } = new List<FieldHistoryReportCropPlanting>();
        /// <summary>
        /// Filled by GetHerbicideHistory, which stops adding rows once this list holds 23 entries.
        /// </summary>
        [XmlArray(ElementName = "Herbicides"), XmlArrayItem(ElementName = "Herbicide")]
        public List<FieldHistoryReportHerbicide> Herbicides { get; set; } = new List<FieldHistoryReportHerbicide>();
    }

    /// <summary>
    /// Header block for every page; ConsultantLogo ends up as a forward-slash path to either a
    /// temporary copy of the consultant's logo or a placeholder image.
    /// </summary>
    public class FieldHistoryReportHeader
    {
        [XmlElement(ElementName = "FarmName")]
        public string FarmName { get; set; } = "";
        [XmlElement(ElementName = "FieldName")]
        public string FieldName { get; set; } = "";
        [XmlElement(ElementName = "ConsultantLogo")]
        public string ConsultantLogo { get; set; } = "";
    }

    /// <summary>
    /// Footer block; LoadReportPage fills the two consultant info lines from the signed-in user's
    /// contact.
    /// </summary>
    public class FieldHistoryReportFooter
    {
        [XmlElement(ElementName = "ConsultantInfoLine1")]
        public string ConsultantInfoLine1 { get; set; } = "";
        [XmlElement(ElementName = "ConsultantInfoLine2")]
        public string ConsultantInfoLine2 { get; set; } = "";
        [XmlElement(ElementName = "DatePrinted")]
        public string DatePrinted { get; set; } = "";
    }

    /// <summary>
    /// Root Report element; the constructor names the report and registers its XSL resource, and
    /// toXML serializes the whole page list.
    /// </summary>
    [SRDITransient]
    [XmlType("Report")]
    public class FieldHistoryReportXML : GenericReport
    {

        /// <summary>
        /// Sets the base-class report settings: an empty xslFileName, the FieldHistoryReport name,
        /// xslIsGenerated false and one embedded XSL resource path.
        /// </summary>
        public FieldHistoryReportXML() : base()
        {
            xslFileName = "";
            ReportName = "FieldHistoryReport";
            xslIsGenerated = false;
            xslFileResources.Add("FieldHistoryReport/FieldHistoryReport.xsl");
        }
        /// <summary>
        /// Serialized as Pages with one Page element per field, in the order LoadReport adds them.
        /// </summary>
        [XmlArray(ElementName = "Pages"), XmlArrayItem(ElementName = "Page")]
        public List<FieldHistoryReportPage> Pages { get; set; } = new List<FieldHistoryReportPage>();

        /// <summary>
        /// Returns the XML text from the base SerializeObject, given this derived type.
        /// </summary>
        public override string toXML()
        {
            return SerializeObject(typeof(FieldHistoryReportXML));
        }

    }

    /// <summary>
    /// One crop planting row: year, optional description, acres with up to three decimals, and its
    /// variety lines.
    /// </summary>
    [XmlType("CropPlanting")]
    public class FieldHistoryReportCropPlanting
    {
        [XmlElement(ElementName = "CropYear")]
        public string CropYear { get; set; } = "";
        [XmlElement(ElementName = "PlantingDescription")]
        public string PlantingDescription { get; set; } = "";
        /// <summary>
        /// XmlSerializer calls ShouldSerializePlantingDescription; an empty description makes it
        /// return false, so the PlantingDescription element is left out entirely.
        /// </summary>
        public bool ShouldSerializePlantingDescription() { return PlantingDescription != ""; }
        [XmlElement(ElementName = "PlantingAcres")]
        public string PlantingAcres { get; set; } = "";
        /// <summary>
        /// Holds one line per variety, plus an optional Combined Varieties line, as built by
        /// GetCropInfo.
        /// </summary>
        [XmlArray(ElementName = "CropPlantingVarieties"), XmlArrayItem(ElementName = "CropPlantingVariety")]
        public List<FieldHistoryReportCropPlantingVariety> CropPlantingVarieties { get; set; } = new List<FieldHistoryReportCropPlantingVariety>();
    }

    /// <summary>
    /// One variety line; Yield keeps the literal trailing space from the "0.## " format, and
    /// GetCropInfo always leaves Notes empty.
    /// </summary>
    [XmlType("CropPlantingVariety")]
    public class FieldHistoryReportCropPlantingVariety
    {
        [XmlElement(ElementName = "CropName")]
        public string CropName { get; set; } = "";
        [XmlElement(ElementName = "Yield")]
        public string Yield { get; set; } = "";
        [XmlElement(ElementName = "Protein")]
        public string Protein { get; set; } = "";
        [XmlElement(ElementName = "Notes")]
        public string Notes { get; set; } = "";

    }

    /// <summary>
    /// One sprayed product row; the Date element is the operation end time in farm-local time,
    /// formatted as two-digit day, abbreviated month and two-digit year.
    /// </summary>
    [XmlType("Herbicide")]
    public class FieldHistoryReportHerbicide
    {
        [XmlElement(ElementName = "Date")]
        public string HerbicideDate { get; set; } = "";
        [XmlElement(ElementName = "Product")]
        public string Product { get; set; } = "";
        [XmlElement(ElementName = "Group")]
        public string Group { get; set; } = "";
        [XmlElement(ElementName = "RecommendedRate")]
        public string RecommendedRate { get; set; } = "";
        [XmlElement(ElementName = "RecommendedRateType")]
        public string RecommendedRateType { get; set; } = "";
        [XmlElement(ElementName = "HerbicidePlantingDescription")]
        public string HerbicidePlantingDescription { get; set; } = "";
        /// <summary>
        /// Leaves the HerbicidePlantingDescription element out when the planting description is
        /// empty, in the same way as the crop planting row.
        /// </summary>
        public bool ShouldSerializeHerbicidePlantingDescription() { return HerbicidePlantingDescription != ""; }
        [XmlElement(ElementName = "Acres")]
        public string Acres { get; set; } = "";
    }


    /// <summary>
    /// Builds field history reports from injected services: the signed-in user's contact for logo
    /// and footer, the field repository for plantings and spray work orders, and the file reference
    /// repository for map images.
    /// </summary>
    [SRDITransient]
    public class FieldHistoryReportLoader
    {
        private IClientDeviceUser clientDeviceUser { get; set; }
        private ITempDirectoryPaths tempDirectoryPaths { get; set; }
        private IFieldRepository fieldRepository { get; set; }
        private IFileReferenceRepository fileReferenceRepository { get; set; }
        private ReportsHelper reportsHelper { get; set; }
        public FieldHistoryReportLoader(IClientDeviceUser clientDeviceUser, ITempDirectoryPaths tempDirectoryPaths, IFieldRepository fieldRepository, IFileReferenceRepository fileReferenceRepository, ReportsHelper reportsHelper)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.tempDirectoryPaths = tempDirectoryPaths;
            this.fieldRepository = fieldRepository;
            this.fileReferenceRepository = fileReferenceRepository;
            this.reportsHelper = reportsHelper;
        }

        /// <summary>
        /// Builds one page per IFieldHistoryReportField, in the order the report returns them; an
        /// empty field list gives a report with no pages.
        /// </summary>
        public FieldHistoryReportXML LoadReport(IFieldHistoryReport fieldhistoryreport)
        {

            FieldHistoryReportXML report = new FieldHistoryReportXML();

            // Assigned before the loop, which passes report.TempDirectoryPath into every page as
            // the directory for CopyToTemporaryFile and the placeholder image.
            report.TempDirectoryPaths = tempDirectoryPaths;

            foreach (IFieldHistoryReportField ifieldhistoryreportfield in fieldhistoryreport.IFieldHistoryReportFields())
            {
                FieldHistoryReportPage reportPage = LoadReportPage(fieldhistoryreport, ifieldhistoryreportfield, report.TempDirectoryPath);
                report.Pages.Add(reportPage);
            }


            return report;
        }

        /// <summary>
        /// Fills one page: logo and footer from the consultant contact, acreage and names from the
        /// field, and weed rating and map from version-1 report data. The two helpers then append
        /// crop rows and herbicide rows.
        /// </summary>
        public FieldHistoryReportPage LoadReportPage(IFieldHistoryReport fieldhistoryreport, IFieldHistoryReportField fieldhistoryreportfield, string tempDirectoryPath)
        {
            FieldHistoryReportPage reportPage = new FieldHistoryReportPage();



            IFarm currentFarm = fieldhistoryreport.IFarm;

            IContact consultantContact = this.clientDeviceUser.IContact();
            
            IFileReference logoFileReference = consultantContact.ILogoFileReference();
            // Copies the logo only when a reference exists and is stored in the database;
            // otherwise ConsultantLogo keeps its empty default.
            if (logoFileReference != null && logoFileReference.ExistsInDatabase)
            {
                reportPage.Header.ConsultantLogo = logoFileReference.CopyToTemporaryFile(tempDirectoryPath);
            }
            // File.Exists is false both for the empty default and for a path not on disk, so
            // either case falls back to the placeholder image.
            if (!System.IO.File.Exists(reportPage.Header.ConsultantLogo))
            {
                reportPage.Header.ConsultantLogo = reportsHelper.GetPlaceholderJPG();
            }
            // Normalizes backslashes to forward slashes, e.g. C:\tmp\logo.jpg becomes
            // C:/tmp/logo.jpg, so the XML carries one separator style.
            reportPage.Header.ConsultantLogo = reportPage.Header.ConsultantLogo.Replace("\\", "/");

            reportPage.Header.FarmName = currentFarm.FarmName;
            reportPage.Footer.ConsultantInfoLine1 = consultantContact.FullName;
            // The cell number is prefixed with the literal text cell: and no space.
            reportPage.Footer.ConsultantInfoLine2 = "cell:" + consultantContact.Cellular;

            IField field = fieldhistoryreportfield.IField;
            // Nominal and GPS acres use default ToString formatting, unlike the fixed-decimal
            // formats used for plantings and herbicides; the unit heading comes from
            // AcresConverter for the field's unit.
            reportPage.Acres = field.AcresNominal.ToString();
            reportPage.AcresGPS = field.AcresGPS.ToString();
            reportPage.AcresUnitHeading = AcresConverter.AcresUnitHeading(field.AcresUnit);
            reportPage.LandLocation = field.LandLocation;
            reportPage.Header.FieldName = field.FieldName;

            IFarm farm = fieldhistoryreport.IFarm;

            reportPage.Header.FarmName = farm.FarmName;

            //version conditional based on reportdatajson

            if (fieldhistoryreportfield.ReportDataVersion == "1.0.0.0")
            {
                FieldHistoryReportField_Data_V1 fieldHistoryReportField_Data = FieldHistoryReportField_Data_V1_Manager.FromJson(fieldhistoryreportfield.ReportDataJSON);

                reportPage.WeedRating = fieldHistoryReportField_Data.WeedRating;

                // Looks up the map reference ID stored in the JSON; a missing or unsaved reference
                // leaves FieldMapPath empty, which the File.Exists check below turns into the
                // placeholder.
                IFileReference fieldMapFileReference = fileReferenceRepository.GetByID(fieldHistoryReportField_Data.FieldMapFileReferenceID);
                if (fieldMapFileReference != null && fieldMapFileReference.ExistsInDatabase)
                {
                    reportPage.FieldMapPath = fieldMapFileReference.CopyToTemporaryFile(tempDirectoryPath);
                }
                if (!System.IO.File.Exists(reportPage.FieldMapPath))
                {
                    reportPage.FieldMapPath = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
                }
            }

            #region cropinformation
            // Crop rows are built before herbicide rows; both helpers only append to the page's
            // lists.
            GetCropInfo(reportPage, fieldhistoryreport.ReportDate, field);
            #endregion cropinformation
            #region herbicidehistory
            GetHerbicideHistory(reportPage, fieldhistoryreport.ReportDate, farm, field);
            #endregion herbicidehistory

            return reportPage;
        }

        /// <summary>
        /// Adds one FieldHistoryReportCropPlanting per planting on the field. How yields are shown
        /// depends on where they are recorded: at planting level only, at variety level only, or
        /// both.
        /// </summary>
        private void GetCropInfo(FieldHistoryReportPage reportPage, DateTime ReportDate, IField field1)
        {
            //Crops

            List<ICropPlanting> icropPlantings = fieldRepository.CropPlantings(field1);
            foreach (ICropPlanting icropplanting in icropPlantings)
            {
                FieldHistoryReportCropPlanting reportCrop = new FieldHistoryReportCropPlanting();
                reportCrop.CropYear = icropplanting.CropYear.ToString();
                reportCrop.PlantingDescription = icropplanting.PlantingDescription;
                // Acres keep up to three decimals, e.g. 160.12345 becomes 160.123 and 80 stays 80.
                reportCrop.PlantingAcres = icropplanting.Acres.ToString("0.###");

                String plantingYield = "";
                String plantingProtein = "";
                bool hasPlantingYield = false;
                bool hasVarietyYields = false;
                // ICropPlantingYields(false) is treated as the planting-level list, and only its
                // first entry is used.
                List<ICropPlantingYield> cropplantingyields = icropplanting.ICropPlantingYields(false);
                if (cropplantingyields.Count > 0)
                {
                    ICropPlantingYield cropplantingyield = cropplantingyields[0];
                    // The format string ends in a literal space, so 42.567 becomes "42.57 " with a
                    // trailing space.
                    plantingYield = cropplantingyield.Yield.ToString("0.## ");
                    plantingProtein = cropplantingyield.Protein;
                    hasPlantingYield = true;
                }
                // Variety-level yields are taken to exist when ICropPlantingYields(true) returns
                // more entries than the planting-level list, e.g. 3 versus 1.
                if (icropplanting.ICropPlantingYields(true).Count > cropplantingyields.Count)
                {
                    hasVarietyYields = true;
                }
                int varietycount = 0;
                foreach (ICropPlantingVariety icropplantingvariety in icropplanting.IVarieties())
                {
                    FieldHistoryReportCropPlantingVariety crop = new FieldHistoryReportCropPlantingVariety();
                    crop.CropName = icropplantingvariety.CropAndVarietyPlantedString;

                    String varietyYield = "";
                    String varietyProtein = "";
                    String varietyNotes = "";
                    // Old style means a planting-level yield with no variety yields. Only the
                    // first variety line, tracked by varietycount, shows that yield and protein;
                    // later varieties get blanks.
                    if (hasPlantingYield && !hasVarietyYields) //old style
                    {
                        if (varietycount == 0)
                        {
                            varietyYield = plantingYield;
                            varietyProtein = plantingProtein;
                        }

                    }
                    else
                    {
                        // In every other case, each variety shows the first of its own yields, or
                        // blanks when it has none.
                        List<ICropPlantingYield> cropplantingyields1 = icropplantingvariety.ICropPlantingYields();
                        if (cropplantingyields1.Count > 0)
                        {
                            ICropPlantingYield cropplantingyield = cropplantingyields1[0];
                            varietyYield = cropplantingyield.Yield.ToString("0.## ");
                            varietyProtein = cropplantingyield.Protein;
                        }
                    }

                    crop.Yield = varietyYield;
                    crop.Protein = varietyProtein;
                    crop.Notes = varietyNotes;
                    reportCrop.CropPlantingVarieties.Add(crop);
                    varietycount += 1;
                }
                // When both kinds of yield exist, the planting-level yield is kept as an extra
                // Combined Varieties line after the per-variety lines.
                if ((hasVarietyYields) && hasPlantingYield) //old
                {
                    FieldHistoryReportCropPlantingVariety crop = new FieldHistoryReportCropPlantingVariety();
                    crop.CropName = "Combined Varieties";
                    String varietyYield = "";
                    String varietyProtein = "";
                    String varietyNotes = "";
                    varietyYield = plantingYield;
                    varietyProtein = plantingProtein;

                    crop.Yield = varietyYield;
                    crop.Protein = varietyProtein;
                    crop.Notes = varietyNotes;
                    reportCrop.CropPlantingVarieties.Add(crop);
                }

                reportPage.CropPlantings.Add(reportCrop);
            }
        }

        /// <summary>
        /// Adds one herbicide row per product applied in spray operations that ended on or before
        /// ReportDate, across all of the field's spray work orders in repository order.
        /// EndTimeStamp is compared with ReportDate as stored, before any farm-local conversion.
        /// </summary>
        private void GetHerbicideHistory(FieldHistoryReportPage reportPage, DateTime ReportDate, IFarm farm, IField field)
        {
            //Herbicides
            List<IFieldWorkOrder> ifieldworkorders = fieldRepository.SprayWorkOrders(field);

            foreach (IFieldWorkOrder ifieldworkorder in ifieldworkorders)
            {
                foreach (IFieldOperation ifieldoperation in ifieldworkorder.IFieldOperations())
                {
                    if (ifieldoperation.EndTimeStamp <= ReportDate)
                    {
                        foreach (IFieldOperationProduct ifieldoperationproduct in ifieldoperation.IFieldOperationProducts())
                        {
                            FieldHistoryReportHerbicide herbicide = new FieldHistoryReportHerbicide();
                            // Only the displayed date is converted to the farm's local time before
                            // formatting.
                            herbicide.HerbicideDate = ifieldoperation.EndTimeStamp.ToFarmLocalTime(farm).ToString("dd-MMM-yy");
                            herbicide.Product = ifieldoperationproduct.HerbicideName;
                            herbicide.RecommendedRate = ifieldoperationproduct.Rate;
                            herbicide.RecommendedRateType = ifieldoperationproduct.RateType;
                            herbicide.Group = ifieldoperationproduct.HerbicideGroup;
                            herbicide.HerbicidePlantingDescription = ifieldoperation.ICropPlanting.PlantingDescription;

                            // Uses the operation's acres, not a per-product figure, with up to two
                            // decimals.
                            herbicide.Acres = ifieldoperation.Acres.ToString("0.##");

                            // Additive products and rows with an empty product name are skipped.
                            // Count <= 22 admits a row while the list holds 0 to 22 entries, so a
                            // page holds at most 23 herbicides and any later ones are dropped.
                            if ((ifieldoperationproduct.IHerbicide.Additive == false) && (herbicide.Product != "") && (reportPage.Herbicides.Count <= 22)) //page room
                            {
                                reportPage.Herbicides.Add(herbicide);
                            }
                        }
                    }
                }
            }


        }
    }

}
