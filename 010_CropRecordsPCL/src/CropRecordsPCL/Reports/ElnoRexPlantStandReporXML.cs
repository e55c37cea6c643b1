using CropRecordsPCL.Models;
using CropRecordsPCL.ElnoRex;
using System.Collections.Generic;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// Represents a row in the ElnoRex plant stand report containing zone values and their display representations.
    /// </summary>
    public class ElnoRexPlantStandReportRow
    {
        /// <summary>
        /// Gets or sets the title of the report row, used as the primary identifier for the row.
        /// </summary>
        public string RowTitle { get; set; } = "";

        /// <summary>
        /// Gets or sets the value for zone 1 as a string representation.
        /// </summary>
        public string Zone1Value { get; set; } = "";

        /// <summary>
        /// Gets or sets the value for zone 2 as a string representation.
        /// </summary>
        public string Zone2Value { get; set; } = "";

        /// <summary>
        /// Gets or sets the value for zone 3 as a string representation.
        /// </summary>
        public string Zone3Value { get; set; } = "";

        /// <summary>
        /// Gets or sets the value for zone 4 as a string representation.
        /// </summary>
        public string Zone4Value { get; set; } = "";

        /// <summary>
        /// Gets or sets the value for zone 5 as a string representation.
        /// </summary>
        public string Zone5Value { get; set; } = "";

        /// <summary>
        /// Gets or sets the secondary value for zone 1 as a hex color code string.
        /// </summary>
        public string SecondaryZone1Value { get; set; } = "#FFFFFF";

        /// <summary>
        /// Gets or sets the secondary value for zone 2 as a hex color code string.
        /// </summary>
        public string SecondaryZone2Value { get; set; } = "#FFFFFF";

        /// <summary>
        /// Gets or sets the secondary value for zone 3 as a hex color code string.
        /// </summary>
        public string SecondaryZone3Value { get; set; } = "#FFFFFF";

        /// <summary>
        /// Gets or sets the secondary value for zone 4 as a hex color code string.
        /// </summary>
        public string SecondaryZone4Value { get; set; } = "#FFFFFF";

        /// <summary>
        /// Gets or sets the secondary value for zone 5 as a hex color code string.
        /// </summary>
        public string SecondaryZone5Value { get; set; } = "#FFFFFF";

        /// <summary>
        /// Initializes a new instance of the ElnoRexPlantStandReportRow class.
        /// </summary>
        /// <remarks>
        /// This constructor is private because rowTitle should be initialized.
        /// </remarks>
        private ElnoRexPlantStandReportRow() { }

        /// <summary>
        /// Initializes a new instance of the ElnoRexPlantStandReportRow class.
        /// </summary>
        /// <param name="rowTitle">The title for this report row</param>
        /// <remarks>
        /// Use SetZoneValue() to set zone values if you need to modify a zone after construction.
        /// </remarks>
        public ElnoRexPlantStandReportRow(string rowTitle)
        {
            // The parameterless constructor is private, so every row is created with a title. The
            // zone values start as empty strings and the colours start as white.
            RowTitle = rowTitle;
        }

        /// <summary>
        /// Sets the display value for a specific zone.
        /// </summary>
        /// <param name="zone">The zone index (0-4)</param>
        /// <param name="zoneValue">The value to set for the zone</param>
        /// <remarks>
        /// Valid zone indices are 0-4.
        /// Zone indices outside 0-4 will be silently ignored.
        /// </remarks>
        public void SetZoneValue(int zone, string zoneValue)
        {
            // Zones are indexed from zero, so zone 0 fills Zone1Value. Any other index changes
            // nothing.
            switch (zone)
            {
                case 0: Zone1Value = zoneValue; break;
                case 1: Zone2Value = zoneValue; break;
                case 2: Zone3Value = zoneValue; break;
                case 3: Zone4Value = zoneValue; break;
                case 4: Zone5Value = zoneValue; break;
            }
        }

        /// <summary>
        /// Sets the secondary current zone value for a specified zone with the given hex color code string.
        /// </summary>
        /// <param name="zone">The zone index (0-4) to update</param>
        /// <param name="zoneValue">The secondary hex color code string to set for the specified zone</param>
        public void SetSecondaryZoneValue(int zone, string zoneValue)
        {
            // The secondary values use the same zero-based mapping as SetZoneValue. An index
            // outside 0 to 4 leaves every colour unchanged.
            switch (zone)
            {
                case 0: SecondaryZone1Value = zoneValue; break;
                case 1: SecondaryZone2Value = zoneValue; break;
                case 2: SecondaryZone3Value = zoneValue; break;
                case 3: SecondaryZone4Value = zoneValue; break;
                case 4: SecondaryZone5Value = zoneValue; break;
            }
        }

        /// <summary>
        /// Gets the display value for a specific zone.
        /// </summary>
        /// <param name="zone">The zone index (0-4)</param>
        /// <returns>The current value for the specified zone, or empty string for invalid zones</returns>
        public string GetZoneValue(int zone)
        {
            // Reading an out-of-range zone gives an empty string instead of throwing.
            return zone switch
            {
                0 => Zone1Value,
                1 => Zone2Value,
                2 => Zone3Value,
                3 => Zone4Value,
                4 => Zone5Value,
                _ => ""
            };
        }
    }

    /// <summary>
    /// The root element is serialized under the name "Report", which is what the report stylesheet
    /// matches on.
    /// </summary>
    [XmlType("Report")]
    public class ElnoRexPlantStandReportXML : GenericReport
    {
        public CR_Report_Header ReportHeader { get; set; } = new CR_Report_Header();
        public CR_Page_Footer PageFooter { get; set; } = new CR_Page_Footer();
        public string ReportFieldSubTitle { get { return reportFieldSubTitle; } set { reportFieldSubTitle = value; } }
        public string FieldAcres { get { return fieldAcres; } set { fieldAcres = value; } }
        public string FieldCrop { get { return fieldCrop; } set { fieldCrop = value; } }
        public string ReportDate { get { return reportDate; } set { reportDate = value; } }   
        public string FieldNumberOfImages { get { return fieldNumberOfImages; } set { fieldNumberOfImages = value; } }
        public string FieldCropCoverPercent { get { return fieldCropCoverPercent; } set { fieldCropCoverPercent = value; } }
        public string FieldWeedsCoverPercent { get { return fieldWeedsCoverPercent; } set { fieldWeedsCoverPercent = value; } }

        public string CropLeafAreaChartImagePath { get; set; } = "";
        public string WeedLeafAreaChartImagePath { get; set; } = "";

        public string VegetationCoverageMapImagePath { get; set; } = "";
        /// <summary>
        /// This property has no initializer, so it stays null until it is set, unlike the other
        /// image paths.
        /// </summary>
        public string CropCoverageMapImagePath { get; set; }
        public string WeedCoverageMapImagePath { get; set; } = "";

        public string PlantStandMapImagePath { get; set; } = "";

        public string PlantsPerSquareFt { get; set; } = "";
        /// <summary>
        /// Zone values are split across two row lists. Each row carries five zones, so zones 6 to
        /// 10 reuse the same five-column row type.
        /// </summary>
        public List<ElnoRexPlantStandReportRow> Zone1to5Rows { get; set; } = new List<ElnoRexPlantStandReportRow>();
        public List<ElnoRexPlantStandReportRow> Zone1to5ImageRows { get; set; } = new List<ElnoRexPlantStandReportRow>();
        public List<ElnoRexPlantStandReportRow> Zone6to10Rows { get; set; } = new List<ElnoRexPlantStandReportRow>();
        public List<ElnoRexPlantStandReportRow> Zone6to10ImageRows { get; set; } = new List<ElnoRexPlantStandReportRow>();

        public List<ZoneStatistics> VegetationStatistics { get; set; } = new List<ZoneStatistics>();
        public List<ZoneStatistics> CropStatistics { get; set; } = new List<ZoneStatistics>();
        public List<ZoneStatistics> WeedStatistics { get; set; } = new List<ZoneStatistics>();
        /// <summary>
        /// These statistics lists start as null, not empty, so callers must set them before
        /// reading.
        /// </summary>
        public List<ZoneStatistics> PlantsPerFootStatistics { get; set; }
        public List<ZoneStatistics> PlantsPerAcreStatistics { get; set; }
        public List<ZoneStatistics> PlantSpacingStatistics { get; set; }
        public List<ZoneStatistics> PlantCountStatistics { get; set; }
        public List<ZoneStatistics> PlantInRowStatistics { get; set; }

        public List<double> WeedCoveragePercentage { get; set; } = new List<double>();
        public List<double> CropCoveragePercentage { get; set; } = new List<double>();

        public bool ShowGraphs { get; set; } = true;
        public bool ShowCoverageMaps { get; set; } = true;
        public string PlantStandDensity { get; set; } = "N/A";
        public string PlantStandDensityLabel { get; set; } = "Average Plant Density";
        public string FieldPlantSpacing { get; set; } = "N/A";
        public string PlantCountByZoneChartImagePath { get; set; } = string.Empty;
        public string PlantsPerAcreChartImagePath { get; set; }

        private string reportFieldSubTitle = "";
        private string fieldAcres = "";
        private string fieldCrop = "";
        private string reportDate = "";
        private string fieldNumberOfImages = "";
        private string fieldCropCoverPercent = "";
        private string fieldWeedsCoverPercent = "";
        private string fieldCropCoverCVPercent = "";
        public string FieldCropCoverCVPercent
        {
            get
            {
                return fieldCropCoverCVPercent;
            }
            set
            {
                fieldCropCoverCVPercent = value;
            }
        }
        /// <summary>
        /// This value is derived from FieldCropCoverCVPercent on every read. The setter is empty so
        /// that XmlSerializer, which only writes read/write properties, still includes the rating
        /// in the output.
        /// </summary>
        public string FieldCropCoverCVPercentRating
        {
            get
            {
                double cv = 0;
                // The text is parsed with the current culture. Text that fails to parse leaves cv
                // at 0, so an empty or invalid CV is rated "Very Low".
                double.TryParse(fieldCropCoverCVPercent, out cv);
                return PlantStandReport_CVRating.GetRating(cv);
            }
            set
            {
                // do nothing
            }
        }
        /// <summary>
        /// The colour is derived the same way as the rating, so the two always stay consistent for
        /// the same CV text.
        /// </summary>
        public string FieldCropCoverCVPercentColor
        {
            get
            {
                double cv = 0;
                // A failed parse gives 0, which shows the "Very Low" green, not white.
                double.TryParse(fieldCropCoverCVPercent, out cv);
                return PlantStandReport_CVRating.GetRatingColor(cv);
            }
            set
            {
                // do nothing
            }
        }

        private string fieldWeedsCoverCVPercent = "";
        public string FieldWeedsCoverCVPercent
        {
            get
            {
                return fieldWeedsCoverCVPercent;
            }
            set
            {
                fieldWeedsCoverCVPercent = value;
            }
        }
        /// <summary>
        /// There is a derived rating for weed cover but no derived colour property for it.
        /// </summary>
        public string FieldWeedsCoverCVPercentRating
        {
            get
            {
                double cv = 0;
                double.TryParse(fieldWeedsCoverCVPercent, out cv);
                return PlantStandReport_CVRating.GetRating(cv);
            }
            set
            {
                // do nothing
            }
        }


        /// <summary>
        /// The stylesheet file and the resource path must stay in step with the report name used
        /// when the report is rendered.
        /// </summary>
        public ElnoRexPlantStandReportXML() : base()
        {
            xslFileName = "ElnoRexPlantStandReport.xsl";
            ReportName = "ElnoRexPlantStandReport";
            xslIsGenerated = false;
            xslFileResources.Add("ElnoRexPlantStandReport/ElnoRexPlantStandReport.xsl");
        }

        public override string toXML()
        {
            // The type is passed explicitly so the serializer writes this class's properties under
            // the "Report" root.
            return SerializeObject(typeof(ElnoRexPlantStandReportXML));
        }
    }
}
