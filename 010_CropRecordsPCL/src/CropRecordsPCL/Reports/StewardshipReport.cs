/*
 * Defines the objects for a stewardship report that is serialized to XML for the
 * StewardshipReport.xsl stylesheet. They hold report-level text, image paths, farm acre totals,
 * and per-field and per-crop summary rows for nitrogen and phosphate qualification levels. Nothing
 * here computes those values, so the caller assigns each one. Per-field rows turn a
 * StewardshipQualification into four X-mark columns through their property setters.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CropRecordsPCL.Models;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    [XmlType("Report")]
    public class StewardshipReportXML : GenericReport
    {
        /// <summary>
        /// Unlike the spray report classes, these properties start null, and XmlSerializer leaves
        /// out elements for null strings and arrays.
        /// </summary>
        public string FarmName { get; set; }
        public string SelectedYear { get; set; }
        public string DateToday { get; set; }
        public string PreparedByText { get; set; }
        public string ConsultantTitleText { get; set; }
        /// <summary>
        /// With the default mapping, the array serializes as a Comments element with one string
        /// child per entry.
        /// </summary>
        public string[] Comments { get; set; }

        public CR_Report_Header ReportHeader { get; set; } = new CR_Report_Header();
        public CR_Page_Footer PageFooter { get; set; } = new CR_Page_Footer();
        public List<StewardshipReportFieldSummaryRow> FieldSummaryRows { get; set; } = new List<StewardshipReportFieldSummaryRow>();
        public List<StewardshipReportCropSummaryRow> CropSummaryRows { get; set; } = new List<StewardshipReportCropSummaryRow>();

        public string WelsaRexLogoSource { get; set; }
        public string TitleWelsaRexLogoSource { get; set; }
        public string NitrogenFarmGraphImagePath { get; set; }
        public string PhosphateFarmGraphImagePath { get; set; }
        public string NitrogenCropGraphImagePath { get; set; }
        public string PhosphateCropGraphImagePath { get; set; }

        /// <summary>
        /// These are public fields, so XmlSerializer writes them into the XML alongside the string
        /// properties below.
        /// </summary>
        public double TotalAcresDouble;
        public double NitrogenNotQualifiedAcresTotal;
        public double NitrogenBasicAcresTotal;
        public double NitrogenIntermediateAcresTotal;
        public double NitrogenAdvancedAcresTotal;
        public double PhosphateNotQualifiedAcresTotal;
        public double PhosphateBasicAcresTotal;
        public double PhosphateIntermediateAcresTotal;
        public double PhosphateAdvancedAcresTotal;

        /// <summary>
        /// Display strings for the same totals, filled by the caller. Nothing here keeps them in
        /// step with the double fields above.
        /// </summary>
        public string TotalAcres { get; set; }
        public string NitrogenNotQualifiedAcres { get; set; }
        public string NitrogenBasicAcres { get; set; }
        public string NitrogenIntermediateAcres { get; set; }
        public string NitrogenAdvancedAcres { get; set; }
        public string PhosphateNotQualifiedAcres { get; set; }
        public string PhosphateBasicAcres { get; set; }
        public string PhosphateIntermediateAcres { get; set; }
        public string PhosphateAdvancedAcres { get; set; }

        public string RotatedNotQualifiedImagePath { get; set; }
        public string RotatedBasicImagePath { get; set; }
        public string RotatedIntermediateImagePath { get; set; }
        public string RotatedAdvancedImagePath { get; set; }

        /// <summary>
        /// Sets both a stylesheet file name and the StewardshipReport/StewardshipReport.xsl
        /// resource, and marks the stylesheet as not generated.
        /// </summary>
        public StewardshipReportXML()
        {
            this.xslFileName = "StewardshipReport.xsl";
            this.ReportName = "StewardshipReport";
            this.xslIsGenerated = false;
            xslFileResources.Add("StewardshipReport/StewardshipReport.xsl");
        }

        public override string toXML()
        {
            return this.SerializeObject(typeof(StewardshipReportXML));
        }
    }

    /// <summary>
    /// One table row per field. Both the qualification enums and their X-mark strings are public
    /// read/write members, so all of them are serialized.
    /// </summary>
    public class StewardshipReportFieldSummaryRow
    {
        public string Field { get; set; }
        public string Crop { get; set; }
        public string Acres { get; set; }
        public Guid CropPlantingId { get; set; }
        public string NitrogenNotQualified { get; set; }
        public string NitrogenBasic { get; set; }
        public string NitrogenIntermediate { get; set; }
        public string NitrogenAdvanced { get; set; }
        public string PhosphateNotQualified { get; set; }
        public string PhosphateBasic { get; set; }
        public string PhosphateIntermediate { get; set; }
        public string PhosphateAdvanced { get; set; }

        /// <summary>
        /// Backing values for the two qualification properties. The mark columns are derived from
        /// them only when the property setters run.
        /// </summary>
        private StewardshipQualification _nitrogenQualification;

        private StewardshipQualification _phosphateQualification;

        /// <summary>
        /// Setting either qualification also rewrites its four mark columns. Calling the Set
        /// methods directly changes the marks without updating the stored enum value.
        /// </summary>
        public StewardshipQualification NitrogenQualification
        {
            get => _nitrogenQualification;
            set
            {
                _nitrogenQualification = value;
                SetNitrogenQualification(value);
            }
        }
        public StewardshipQualification PhosphateQualification
        {
            get => _phosphateQualification;
            set
            {
                _phosphateQualification = value;
                SetPhosphateQualification(value);
            }
        }

        /// <summary>
        /// A known level puts "X" in exactly one column and empties the other three, so
        /// Intermediate gives "", "", "X", "". Any other enum value clears all four columns.
        /// </summary>
        public void SetNitrogenQualification(StewardshipQualification qualification)
        {
            switch (qualification)
            {
                case StewardshipQualification.NotQualified:
                    this.NitrogenNotQualified = "X";
                    this.NitrogenBasic = string.Empty;
                    this.NitrogenIntermediate = string.Empty;
                    this.NitrogenAdvanced = string.Empty;
                    break;
                case StewardshipQualification.Basic:
                    this.NitrogenNotQualified = string.Empty;
                    this.NitrogenBasic = "X";
                    this.NitrogenIntermediate = string.Empty;
                    this.NitrogenAdvanced = string.Empty;
                    break;
                case StewardshipQualification.Intermediate:
                    this.NitrogenNotQualified = string.Empty;
                    this.NitrogenBasic = string.Empty;
                    this.NitrogenIntermediate = "X";
                    this.NitrogenAdvanced = string.Empty;
                    break;
                case StewardshipQualification.Advanced:
                    this.NitrogenNotQualified = string.Empty;
                    this.NitrogenBasic = string.Empty;
                    this.NitrogenIntermediate = string.Empty;
                    this.NitrogenAdvanced = "X";
                    break;
                default:
                    this.NitrogenNotQualified = string.Empty;
                    this.NitrogenBasic = string.Empty;
                    this.NitrogenIntermediate = string.Empty;
                    this.NitrogenAdvanced = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Same mapping as the nitrogen setter, applied to the four phosphate columns.
        /// </summary>
        public void SetPhosphateQualification(StewardshipQualification qualification)
        {
            switch (qualification)
            {
                case StewardshipQualification.NotQualified:
                    this.PhosphateNotQualified = "X";
                    this.PhosphateBasic = string.Empty;
                    this.PhosphateIntermediate = string.Empty;
                    this.PhosphateAdvanced = string.Empty;
                    break;
                case StewardshipQualification.Basic:
                    this.PhosphateNotQualified = string.Empty;
                    this.PhosphateBasic = "X";
                    this.PhosphateIntermediate = string.Empty;
                    this.PhosphateAdvanced = string.Empty;
                    break;
                case StewardshipQualification.Intermediate:
                    this.PhosphateNotQualified = string.Empty;
                    this.PhosphateBasic = string.Empty;
                    this.PhosphateIntermediate = "X";
                    this.PhosphateAdvanced = string.Empty;
                    break;
                case StewardshipQualification.Advanced:
                    this.PhosphateNotQualified = string.Empty;
                    this.PhosphateBasic = string.Empty;
                    this.PhosphateIntermediate = string.Empty;
                    this.PhosphateAdvanced = "X";
                    break;
                default:
                    this.PhosphateNotQualified = string.Empty;
                    this.PhosphateBasic = string.Empty;
                    this.PhosphateIntermediate = string.Empty;
                    this.PhosphateAdvanced = string.Empty;
                    break;
            }
        }
    }

    /// <summary>
    /// Per-crop totals, where each level column holds an area string supplied by the caller rather
    /// than an X mark.
    /// </summary>
    public class StewardshipReportCropSummaryRow
    {
        public string Crop { get; set; }
        public string TotalAcres { get; set; }

        public string NitrogenNotQualifiedArea { get; set; }
        public string NitrogenBasicArea { get; set; }
        public string NitrogenIntermediateArea { get; set; }
        public string NitrogenAdvancedArea { get; set; }

        public string PhosphateNotQualifiedArea { get; set; }
        public string PhosphateBasicArea { get; set; }
        public string PhosphateIntermediateArea { get; set; }
        public string PhosphateAdvancedArea { get; set; }
    }

}
