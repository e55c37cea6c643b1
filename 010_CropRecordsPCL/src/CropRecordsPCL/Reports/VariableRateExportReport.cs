/*
 * Defines the data-only XML model for the variable rate export report: a header, a footer and one
 * row per crop planting. The model is serialized under a Report root, with
 * VariableRateExportReport.xsl registered as its stylesheet resource. No values are loaded here;
 * every column is a preformatted string that defaults to empty.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// A VariableRateExportReportCropPlanting is the row for a unique crop/field combination
    /// </summary>
    [System.Xml.Serialization.XmlType("CropPlanting")]
    public class VariableRateExportReportCropPlanting
    {
        public string FieldName { get; set; } = "";
        /// <summary>
        /// Acres and AcresGPS are separate text columns, and neither is computed here.
        /// </summary>
        public string Acres { get; set; } = "";
        public string AcresGPS { get; set; } = "";
        public string Landlocation { get; set; } = "";
        public string CurrentCrop { get; set; } = "";
        /// <summary>
        /// Descriptions and dates come in pairs for each prefix (N, D, F, Planter, Sprayer). The
        /// dates are strings, so formatting is left to whatever code fills the row.
        /// </summary>
        public string N_Desc { get; set; } = "";
        public string N_Desc_Date { get; set; } = "";
        public string D_Desc { get; set; } = "";
        public string D_Desc_Date { get; set; } = "";
        public string F_Desc { get; set; } = "";
        public string F_Desc_Date { get; set; } = "";
        public string Planter_Desc { get; set; } = "";
        public string Planter_Desc_Date { get; set; } = "";
        public string Sprayer_Desc { get; set; } = "";
        public string Sprayer_Desc_Date { get; set; } = "";
    }
    /// <summary>
    /// Footer of the output pdf
    /// </summary>
    public class VariableRateExportReportFooter
    {
        public string ReportDate { get; set; } = "";
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
    }
    /// <summary>
    /// Header of the output pdf
    /// </summary>
    public class VariableRateExportReportHeader
    {
        public string ConsultantLogo { get; set; } = "";
        public string FarmName { get; set; } = "";
        public string Date { get; set; } = "";
        /// <summary>
        /// The header carries its own consultant info lines, separate from the footer's, and each
        /// set is filled independently.
        /// </summary>
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
    }
    /// <summary>
    /// The full xml that gets processed by the VariableRateExportReport.xsl
    /// </summary>
    [System.Xml.Serialization.XmlType("Report")]
    public class VariableRateExportReportXML : GenericReport
    {
        /// <summary>
        /// Each row is serialized as a CropPlanting element inside CropPlantingRows.
        /// </summary>
        public List<VariableRateExportReportCropPlanting> CropPlantingRows { get; set; } = new List<VariableRateExportReportCropPlanting>();
        public VariableRateExportReportHeader PageHeader { get; set; } = new VariableRateExportReportHeader();
        public VariableRateExportReportFooter PageFooter { get; set; } = new VariableRateExportReportFooter();


        public VariableRateExportReportXML() : base()
        {

            // As in the SWAT map reports, no XSL file name is set; the stylesheet is listed by its
            // resource path in xslFileResources.
            xslFileName = "";
            ReportName = "VRExports";
            xslIsGenerated = false;


            xslFileResources.Add("VariableRateExportReport/VariableRateExportReport.xsl");
        }
        public override string toXML()
        {
            return SerializeObject(typeof(VariableRateExportReportXML));
        }
    }
}
