/*
 * Builds the data behind a spray report and serializes it to XML for the SprayReport.xsl
 * stylesheet. SprayReportLoader.LoadReport reads the farm, the device user's contact and the
 * report's work orders. From these it fills a header and footer, starts a new Field each time the
 * crop planting changes between consecutive work orders, and adds one Spray row per product. It
 * also sums every product into a private accumulator keyed by product name and unit, which
 * BuildProductSummary turns into summary rows sorted by name with alternating colours. Most
 * display values are stored as preformatted strings, while the summary item formats its numbers
 * only when serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// Root object serialized as the Report element. Its header, footer and lists start non-null,
    /// so the loader can add to them without checks.
    /// </summary>
    [XmlType("Report")]
    public class SprayReportXML : GenericReport
    {
        public SprayReportHeader ReportHeader { get; set; } = new SprayReportHeader();
        public SprayReportFooter ReportFooter { get; set; } = new SprayReportFooter();
        public List<SprayReportField> Fields { get; set; } = new List<SprayReportField>();
        public List<SprayReportProductSummaryItem> ProductSummaryItems { get; set; } = new List<SprayReportProductSummaryItem>();

        /// <summary>
        /// Points the report at the SprayReport/SprayReport.xsl resource, leaves the xsl file name
        /// empty and marks the stylesheet as not generated.
        /// </summary>
        public SprayReportXML()
        {
            this.xslFileName = "";
            this.ReportName = "SprayReport";
            this.xslIsGenerated = false;
            xslFileResources.Add("SprayReport/SprayReport.xsl");
        }

        /// <summary>
        /// Passes the concrete type to the base serializer, so the XmlType, XmlArray and XmlIgnore
        /// attributes on the nested classes shape the output.
        /// </summary>
        public override string toXML()
        {
            return this.SerializeObject(typeof(SprayReportXML));
        }
    }

    public class SprayReportHeader
    {
        public string ConsultantLogo { get; set; } = "";
        public string FarmName { get; set; } = "";
        public string Date { get; set; } = "";
        public string CropYear { get; set; } = "";
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
    }

    /// <summary>
    /// One report section per run of work orders sharing a crop planting. Crops holds a single
    /// combined crop/variety string, and the notes serialize as a WorkOrderNotes element holding
    /// WorkOrderNote children.
    /// </summary>
    [XmlType("Field")]
    public class SprayReportField
    {
        public string FieldName { get; set; } = "";
        public List<SprayReportFieldCrop> Crops { get; set; } = new List<SprayReportFieldCrop>();
        public string Acres { get; set; } = "";
        public string AcresUnitHeader { get; set; } = "";
        public string LandLocation { get; set; } = "";
        public List<SprayReportFieldSpray> Sprays { get; set; } = new List<SprayReportFieldSpray>();
        [XmlArray("WorkOrderNotes")]
        [XmlArrayItem("WorkOrderNote")]
        public List<string> WorkOrderNotes { get; set; } = new List<string>();
    }

    [XmlType("Crop")]
    public class SprayReportFieldCrop
    {
        public string CropName { get; set; } = "";
    }

    /// <summary>
    /// One product row. Acres and Window are filled only on the first product of each work order
    /// and left empty on the others.
    /// </summary>
    [XmlType("Spray")]
    public class SprayReportFieldSpray
    {
        public string SprayName { get; set; } = "";
        public string Rate { get; set; } = "";
        public string HoursRainfast { get; set; } = "";
        public string Window { get; set; } = "";
        public string Notes { get; set; } = "";
        public string Acres { get; set; } = "";
        public string Quantity { get; set; } = "";
    }

    [XmlType("ProductSummaryItem")]
    public class SprayReportProductSummaryItem
    {
        public string ProductName { get; set; } = "";
        [XmlIgnore]
        public double AcresTreatedValue { get; set; }
        /// <summary>
        /// Serialized form of AcresTreatedValue, with up to three decimals and empty when zero or
        /// negative: 12.5 gives "12.5" and 0 gives "". The empty setter makes this a read/write
        /// property that XmlSerializer will write, and any value assigned to it is discarded.
        /// </summary>
        public string AcresTreated
        {
            get => AcresTreatedValue > 0 ? AcresTreatedValue.ToString("0.###") : "";
            set { }
        }
        [XmlIgnore]
        public double TotalQuantityValue { get; set; }
        [XmlIgnore]
        public string TotalQuantityUnit { get; set; } = "";
        public string TotalQuantity
        {
            get
            {
                // Rounds up to the next hundredth, so 3.141 becomes 3.15 and 2.0 stays 2. The
                // unit, when present, follows after a space, as in "3.15 L". Like AcresTreated,
                // this value is computed on read and its setter ignores input.
                var rounded = Math.Ceiling(TotalQuantityValue * 100) / 100;
                return !string.IsNullOrEmpty(TotalQuantityUnit) ? $"{rounded} {TotalQuantityUnit}" : $"{rounded}";
            }
            set { }
        }
        /// <summary>
        /// Default white; BuildProductSummary overwrites it so that rows alternate.
        /// </summary>
        public string RowColor { get; set; } = "#FFFFFF";
    }

    public class SprayReportFooter
    {
        public string ReportDate { get; set; } = "";
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
    }

    /// <summary>
    /// Holds only the injected services, so each LoadReport call builds all of its state from
    /// scratch.
    /// </summary>
    [SRDISingleton]
    public class SprayReportLoader
    {
        private ITempDirectoryPaths _tempDirectoryPaths;
        private IClientDeviceUser _ClientDeviceUser;
        private ReportsHelper _reportsHelper;
        private ISprayReportRepository _sprayReportRepository;

        public SprayReportLoader(
            ITempDirectoryPaths tempDirectoryPaths,
            IClientDeviceUser ClientDeviceUser,
            ReportsHelper reportsHelper,
            ISprayReportRepository sprayReportRepository)
        {
            this._tempDirectoryPaths = tempDirectoryPaths;
            this._ClientDeviceUser = ClientDeviceUser;
            this._reportsHelper = reportsHelper;
            this._sprayReportRepository = sprayReportRepository;
        }

        /// <summary>
        /// Asks the repository for the work orders twice, once for the crop year and once for the
        /// body. A new Field starts whenever a work order's CropPlantingID differs from the
        /// previous one's, so work orders for the same planting that are not adjacent produce
        /// separate Field entries.
        /// </summary>
        public SprayReportXML LoadReport(ISprayReport sprayreport)
        {
            var reportXML = new SprayReportXML();
            reportXML.TempDirectoryPaths = this._tempDirectoryPaths;

            var farm = sprayreport.IFarm;

            var date = DateTime.Now.ToString("MMMM dd, yyyy");

            var contact = this._ClientDeviceUser.IContact();
            var logoFr = contact.ILogoFileReference();
            // The logo is copied into the report's temp directory only when a file reference
            // exists and is stored in the database.
            if (logoFr != null && logoFr.ExistsInDatabase)
            {
                reportXML.ReportHeader.ConsultantLogo = logoFr.CopyToTemporaryFile(reportXML.TempDirectoryPath);
            }
            // An empty path fails File.Exists, so a missing or uncopied logo always falls back to
            // the placeholder JPG.
            if (!System.IO.File.Exists(reportXML.ReportHeader.ConsultantLogo))
            {
                reportXML.ReportHeader.ConsultantLogo = this._reportsHelper.GetPlaceholderJPG(
                    new FilePathApp(reportXML.TempDirectoryPath));
            }
            // Switches to forward slashes, so C:\tmp\logo.jpg becomes C:/tmp/logo.jpg in the XML.
            reportXML.ReportHeader.ConsultantLogo = reportXML.ReportHeader.ConsultantLogo.Replace("\\", "/");

            reportXML.ReportHeader.ConsultantInfoLine1 = contact.FullName;
            reportXML.ReportHeader.ConsultantInfoLine2 = "cell:" + contact.Cellular;
            reportXML.ReportHeader.Date = date;
            reportXML.ReportHeader.FarmName = farm.FarmName;

            // The crop year comes from the first work order's crop planting. If there are no work
            // orders, or that order has no planting, the crop year stays empty.
            var firstWorkOrder = _sprayReportRepository.GetWorkOrders(sprayreport).FirstOrDefault()?.IFieldWorkOrder;
            if (firstWorkOrder != null)
            {
                reportXML.ReportHeader.CropYear = firstWorkOrder.ICropPlanting?.CropYear.ToString() ?? "";
            }

            reportXML.ReportFooter.ReportDate = date;
            reportXML.ReportFooter.ConsultantInfoLine1 = contact.FullName;
            reportXML.ReportFooter.ConsultantInfoLine2 = "cell:" + contact.Cellular;

            // Guid.Empty means no field has started yet. A work order whose CropPlantingID is
            // itself Guid.Empty at this point creates no Field, so its rows are skipped by the
            // null checks below but its products are still counted in the summary.
            var lastCropPlantingId = Guid.Empty;
            SprayReportField currentField = null;
            // Product-keyed accumulator for the Summary of Products section, keyed on
            // product name and unit so different units accumulate separately.
            var productTotals = new Dictionary<string, SprayProductAccumulator>();

            foreach (var workOrderDb in this._sprayReportRepository.GetWorkOrders(sprayreport))
            {
                var workOrder = workOrderDb.IFieldWorkOrder;

                // The concatenation turns null Notes into a single space, which the whitespace
                // check below skips. When notes exist, Trim removes the added space.
                var combinedNotes = workOrder.Notes + " ";

                if (lastCropPlantingId != workOrder.CropPlantingID)
                {
                    var cropPlanting = workOrder.ICropPlanting;
                    var field = cropPlanting.IField;
                    currentField = new SprayReportField();
                    currentField.FieldName = field.FieldName;
                    currentField.LandLocation = field.LandLocation;
                    // The planted crops string gets " - description" appended when a description
                    // exists. For example, "Wheat(Durum)" with "North half" gives "Wheat(Durum) -
                    // North half", which the spacing step below turns into "Wheat (Durum) - North
                    // half".
                    var cvs =
                        !string.IsNullOrEmpty(cropPlanting.PlantingDescription)
                        ? cropPlanting.CropsAndVarietiesPlantedString()
                            + " - "
                            + cropPlanting.PlantingDescription
                        : cropPlanting.CropsAndVarietiesPlantedString();
                    cvs = EnsureSpaceBeforeParentheses(cvs);
                    currentField.Crops = new List<SprayReportFieldCrop> { new SprayReportFieldCrop { CropName = cvs } };
                    currentField.AcresUnitHeader = AcresConverter.AcresUnitHeading(field.AcresUnit);

                    lastCropPlantingId = workOrder.CropPlantingID;

                    reportXML.Fields.Add(currentField);
                }

                // Records whether this work order has produced a row yet. It stays false for a
                // work order with no products.
                var firstSprayAccumulatedThisWo = false;
                foreach (var fieldWorkOrderProduct in workOrder.IFieldWorkOrderProducts())
                {
                    var fieldSpray = new SprayReportFieldSpray();
                    // Only show acres (and window) on the first spray of each work order group
                    fieldSpray.Acres = !firstSprayAccumulatedThisWo ? workOrder.Acres.ToString("0.###") : "";

                    // A non-blank herbicide group is appended in parentheses, as in "Name (2)".
                    fieldSpray.SprayName = string.IsNullOrWhiteSpace(fieldWorkOrderProduct.HerbicideGroup)
                        ? fieldWorkOrderProduct.HerbicideName
                        : fieldWorkOrderProduct.HerbicideName + " (" + fieldWorkOrderProduct.HerbicideGroup + ")";
                    // Rate is dereferenced here, so it must not be null. The loop strips trailing
                    // zeros, then a trailing dot, but only while a decimal point remains, so
                    // integer rates keep their zeros: "1.500" gives "1.5", "2.00" gives "2.0",
                    // then "2.", then "2", and "100" stays "100".
                    string rateTrimmed = fieldWorkOrderProduct.Rate.Trim();
                    while ((rateTrimmed.EndsWith("0") || rateTrimmed.EndsWith(".")) && rateTrimmed.Contains("."))
                    {
                        if (rateTrimmed.EndsWith("0") && rateTrimmed.Contains("."))
                            rateTrimmed = rateTrimmed.Substring(0, rateTrimmed.Length - 1);
                        if (rateTrimmed.EndsWith("."))
                            rateTrimmed = rateTrimmed.Substring(0, rateTrimmed.Length - 1);
                    }
                    // Joins the number and the abbreviated unit with a space, for example "1.5
                    // L/ac".
                    fieldSpray.Rate = rateTrimmed + " " + AbbreviateRateUnit(fieldWorkOrderProduct.RateType);
                    fieldSpray.HoursRainfast = fieldWorkOrderProduct.HoursRainFast;
                    fieldSpray.Window = !firstSprayAccumulatedThisWo ? workOrder.WindowText : "";
                    fieldSpray.Notes = fieldWorkOrderProduct.Notes;
                    // Rounds the quantity up to the hundredth and appends its unit, so 10.001 L
                    // gives "10.01 L". A zero or negative quantity shows as a plain "0" with no
                    // unit.
                    fieldSpray.Quantity = fieldWorkOrderProduct.TotalQuantityOfProduct > 0 ? (Math.Ceiling(fieldWorkOrderProduct.TotalQuantityOfProduct * 100.0) / 100.0).ToString() + " " + fieldWorkOrderProduct.TotalQuantityUnit : "0";

                    if (currentField != null)
                    {
                        currentField.Sprays.Add(fieldSpray);
                    }

                    // Every product is counted, including those with no Field to hold them. The
                    // work order's full acres are added once per product row, so a product listed
                    // twice in one work order counts those acres twice.
                    AccumulateProductTotal(productTotals, fieldWorkOrderProduct, workOrder.Acres);
                    firstSprayAccumulatedThisWo = true;
                }

                // Each work order with non-blank notes adds one trimmed note to the field that is
                // current at that point.
                if (currentField != null && !string.IsNullOrWhiteSpace(combinedNotes))
                {
                    currentField.WorkOrderNotes.Add(combinedNotes.Trim());
                }
            }

            BuildProductSummary(reportXML, productTotals);

            return reportXML;
        }

        /// <summary>
        /// Running totals for one product-name-and-unit pair.
        /// </summary>
        private class SprayProductAccumulator
        {
            public string ProductName { get; set; } = "";
            public double TotalQuantityOfProduct { get; set; }
            public string TotalQuantityUnit { get; set; } = "";
            public double AcresTreated { get; set; }
        }

        /// <summary>
        /// The key joins name and unit with "|", so the same product measured in L and in mL
        /// accumulates separately. The first occurrence seeds the entry and later ones add to it.
        /// For example, 5 L over 20 ac followed by 7.5 L over 30 ac gives 12.5 L over 50 ac.
        /// </summary>
        private static void AccumulateProductTotal(Dictionary<string, SprayProductAccumulator> totals, IFieldWorkOrderProduct product, double acres)
        {
            var key = product.HerbicideName + "|" + product.TotalQuantityUnit;
            if (totals.TryGetValue(key, out var existing))
            {
                existing.TotalQuantityOfProduct += product.TotalQuantityOfProduct;
                existing.AcresTreated += acres;
                return;
            }

            totals[key] = new SprayProductAccumulator
            {
                ProductName = product.HerbicideName,
                TotalQuantityOfProduct = product.TotalQuantityOfProduct,
                TotalQuantityUnit = product.TotalQuantityUnit,
                AcresTreated = acres
            };
        }

        /// <summary>
        /// Rows are sorted by product name and coloured alternately, with the first row #F0F0F0,
        /// the second #FFFFFF, and so on. The numbers are passed through unformatted for the
        /// summary item to format on serialization.
        /// </summary>
        private static void BuildProductSummary(SprayReportXML report, Dictionary<string, SprayProductAccumulator> totals)
        {
            int rowIndex = 0;
            foreach (var item in totals.Values.OrderBy(t => t.ProductName))
            {
                var rowColor = (rowIndex % 2 == 0) ? "#F0F0F0" : "#FFFFFF";
                rowIndex++;

                report.ProductSummaryItems.Add(new SprayReportProductSummaryItem
                {
                    ProductName = item.ProductName,
                    AcresTreatedValue = item.AcresTreated,
                    TotalQuantityValue = item.TotalQuantityOfProduct,
                    TotalQuantityUnit = item.TotalQuantityUnit,
                    RowColor = rowColor
                });
            }
        }

        // Insert a leading space before a "(" that isn't already preceded by a space.
        private static string EnsureSpaceBeforeParentheses(string text)
        {
            // Null or empty text returns unchanged. The lookbehind also matches a "(" at the very
            // start of the string, so "(x)" becomes " (x)", while "Wheat(Durum)" becomes "Wheat
            // (Durum)".
            if (string.IsNullOrEmpty(text)) return text;
            return System.Text.RegularExpressions.Regex.Replace(text, @"(?<! )\(", " (");
        }

        /// <summary>
        /// Matches on the trimmed, lower-cased unit text, so letter case and outer spaces don't
        /// matter, but the inner spacing must equal one of the listed spellings. Unmatched text is
        /// returned as given, untrimmed, and null becomes "". For example, " Litres / Acre " gives
        /// "L/ac".
        /// </summary>
        private static string AbbreviateRateUnit(string rateType)
        {
            switch (rateType?.Trim().ToLower())
            {
                case "litres / acre": case "litres/acre": case "litres / ac": case "litre / acre": return "L/ac";
                case "litres / hectare": case "litres/hectare": case "litre / hectare": return "L/ha";
                case "l/ac": return "L/ac";
                case "l/ha": return "L/ha";
                // Millilitre spellings map to "mL/ac" or "mL/ha" by their area unit.
                case "ml / acre": case "ml/ acre": case "ml /acre": case "ml/acre": case "ml / ac": case "ml/ ac": case "ml /ac": case "ml/ac": return "mL/ac";
                case "ml / hectare": case "ml/hectare": return "mL/ha";
                case "grams / acre": case "g / acre": case "g/acre": case "grams/acre": return "g/ac";
                case "grams/hectare": case "g / hectare": case "grams / hectare": case "g/ha": case "g/hectare": return "g/ha";
                case "kg / acre": case "kg/acre": case "kg/ac": return "kg/ac";
                case "kg / hectare": case "kg/ha": case "kg/hectare": return "kg/ha";
                case "lbs/acre": case "lbs / ac": case "lb/acre": case "lbs/ac": case "lb/ac": case "lbs / acre": return "lb/ac";
                case "lbs / hectare": case "lbs/ha": case "lb/ha": return "lb/ha";
                case "fl oz / acre": case "fl oz/ac": case "fl oz/acre": return "fl oz/ac";
                case "acres / case": case "acres/case": return "ac/case";
                case "cases / acre": case "cases/acre": return "cases/ac";
                case "acres / jug": case "acres/jug": case "ac/jug": return "ac/jug";
                case "jugs/acre": return "jugs/ac";
                case "acres / bag": case "acres/bag": case "ac / bag": case "ac/bag": case "acres/ bag": case "acres /bag": return "ac/bag";
                case "bags/acre": return "bags/ac";
                case "ac / 117g bag": case "acres / 117g bag": case "acres/117g bag": return "ac/117g bag";
                case "acres/bottle": case "acres / bottle": case "ac/bottle": return "ac/bottle";
                case "bottles/acre": return "bottles/ac";
                case "acres / box": return "ac/box";
                case "boxes/acre": return "boxes/ac";
                case "acres / container": return "ac/container";
                case "containers/acre": return "containers/ac";
                case "acres / package": return "ac/package";
                case "packages/acre": return "packages/ac";
                case "acres / pouch": case "acres/pouch": case "ac/pouch": return "ac/pouch";
                case "pouches/acre": return "pouches/ac";
                // Accepts both "h20" with a zero and "h2o" with a letter, and maps both to the
                // same output.
                case "litre / 100l h20": case "litre / 100l h2o": case "litres / 100l h20": case "litres / 100l h2o": return "L/100L H2O";
                case "ml / 100l h20": case "ml / 100l h2o": return "mL/100L H2O";
                default: return rateType ?? "";
            }
        }
    }
}
