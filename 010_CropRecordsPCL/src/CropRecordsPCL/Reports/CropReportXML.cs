/*
 * Describes the data behind a crops report: CropReportXML is the serialized root, with a page
 * header and footer, up to five crop-year column headings, per-field rows, three crop-acreage
 * tables, lentil summaries and their totals stored as preformatted text. CropYearRow and
 * LentilSummary are the XML row shapes. CropYearDescription, CropReportAcres and
 * CropReportAcresSummaryTable hold numeric working values and carry no XML attributes. The
 * constructor registers the stylesheet resource that renders the serialized XML.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    [XmlType("Report")]
    public class CropReportXML : GenericReport
    {
        // ---- constructor ----

        public CropReportXML()
        {
            xslFileName = "";
            ReportName = "CropReport";
            xslIsGenerated = false;
            xslFileResources.Add("CropReport/CropsReport.xsl");
        }

        // ---- public data ----

        public CropReportHeader PageHeader { get; set; } = new CropReportHeader();
        public CropReportFooter PageFooter { get; set; } = new CropReportFooter();

        public string AcresUnitHeading { get; set; } = "";
        public string AcresUnitHeadingShort { get; set; } = "";
        /// <summary>
        /// These five headings label the crop-year columns of the report.
        /// </summary>
        public string CropY1Heading { get; set; } = "";
        public string CropY2Heading { get; set; } = "";
        public string CropY3Heading { get; set; } = "";
        public string CropY4Heading { get; set; } = "";
        public string CropY5Heading { get; set; } = "";

        public List<CropReportFieldObj> Fields { get; set; } = [];
        public List<CropReportCropAcres1> CropAcres1 { get; set; } = [];
        public List<CropReportCropAcres2> CropAcres2 { get; set; } = [];
        public List<CropReportCropAcres3> CropAcres3 { get; set; } = [];
        /// <summary>
        /// Sorting this list with the LentilSummary comparison puts every "Other" entry after the
        /// named lentil types.
        /// </summary>
        public List<LentilSummary> LentilsSummaries { get; set; } = [];

        /// <summary>
        /// Totals are kept as strings, so the caller formats the numbers before assigning them.
        /// </summary>
        public string TotalAcres1 { get; set; } = "";
        public string TotalAcresGPS1 { get; set; } = "";
        public string TotalAcres2 { get; set; } = "";
        public string TotalAcresGPS2 { get; set; } = "";
        public string TotalAcres3 { get; set; } = "";
        public string TotalAcresGPS3 { get; set; } = "";

        public string TotalAcres { get; set; } = "";
        public string TotalAcresGPS { get; set; } = "";
        public string TotalLentils { get; set; } = "";
        public string TotalLentilsGPS { get; set; } = "";

        // ---- override methods ----

        public override string toXML()
        {
            return SerializeObject(typeof(CropReportXML));
        }

    }

    public class CropYearDescription
    {
        public int CropYear;
        public string Desc = "";
        public Guid FirstCropID = Guid.Empty;
        public Guid FirstCropVarietyID = Guid.Empty;
        public double CropPlantingAcres;
        public double EstimatedAcresGPS;
    }

    public class CropReportAcres
    {
        public string Description = "";
        public double AcresNominal;
        public double AcresGPS;

        public CropReportAcres() { }

        public CropReportAcres(string description, double acresNominal, double acresGPS)
        {
            Description = description;
            AcresNominal = acresNominal;
            AcresGPS = acresGPS;
        }
    }

    public class CropReportAcresSummaryTable
    {
        public string Description = "";
        public List<CropReportAcres> Rows = [];

        /// <summary>
        /// Sums both acreage columns over all rows into a row described as "total"; an empty table
        /// gives zeros.
        /// </summary>
        public CropReportAcres Totals()
        {
            double acresNominal = Rows.Sum(t => t.AcresNominal);
            double acresGPS = Rows.Sum(t => t.AcresGPS);
            return new CropReportAcres("total", acresNominal, acresGPS);
        }
    }



    [XmlType("CropYearRow")]
    public class CropYearRow
    {
        public string CropYear { get; set; } = "";
        public string Crop { get; set; } = "";
        public string Acres { get; set; } = "";
        public string AcresGPS { get; set; } = "";

        public string FieldAcresUnitAbbrev { get; set; } = "";

        /// <summary>
        /// Stored as the text "true" or "false" so it reaches the XML as a plain string value.
        /// </summary>
        public string IsCurrentYear { get; set; } = "false";

        /// <summary>
        /// The parameterless constructor lets XmlSerializer create rows when reading.
        /// </summary>
        public CropYearRow()
        {

        }

        public CropYearRow(string cropYear, string crop, string acres, string acresGPS, bool isCurrentYear, string acresUnitAbbrev)
        {
            CropYear = cropYear;
            Crop = crop;
            Acres = acres;
            AcresGPS = acresGPS;
            IsCurrentYear = isCurrentYear ? "true" : "false";
            // A leading space is added so the unit can follow the number directly, e.g. "ha"
            // becomes " ha".
            FieldAcresUnitAbbrev = " " + acresUnitAbbrev;
        }

    }

    [XmlType("LentilSummary")]
    public class LentilSummary : IComparable<LentilSummary>
    {
        // ---- public data ----

        public string LentilType { get; set; } = "";
        public string LentilAcres { get; set; } = "";
        public string LentilAcresGPS { get; set; } = "";

        // ---- interface ----

        int IComparable<LentilSummary>.CompareTo(LentilSummary? other)
        {
            // "Other" sorts after everything else; remaining types compare with string.CompareTo,
            // which is culture-sensitive.
            if (LentilType == "Other")
            {
                return 1;
            }
            if (other!.LentilType == "Other")
            {
                return -1;
            }
            return LentilType.CompareTo(other.LentilType);
        }

    }
}
