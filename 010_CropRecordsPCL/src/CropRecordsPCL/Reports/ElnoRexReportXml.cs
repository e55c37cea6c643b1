/*
 * Holds the values of one assessment report as strings and lists, and hands them to the base
 * report's serializer together with its XSL stylesheet resource. A caller fills the properties,
 * then toXML turns the object into XML.
 */
using System.Xml.Serialization;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.Reports;
using RenraTec.Reports;

namespace CropRecordsPCL.Models.Reports.ElnoRex
{
    /// <summary>
    /// The SWAT CAM assessment report that ElnoRexReportLoaderService fills; serialized as the
    /// root "Report" element for its stylesheet.
    /// </summary>
    [XmlType("Report")]
    public class ElnoRexReportXml : GenericReport
    {
        public CR_Report_Header ReportHeader { get; set; } = new CR_Report_Header();
        public string HeaderImagePath { get; set; } = "";
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string FieldAcres { get; set; } = "";
        public string FieldCrop { get; set; } = "";
        public string ReportDate { get; set; } = "";
        public string ReportFieldSubTitle { get; set; } = "";
        public string FieldCropCoverPercent { get; set; } = "";
        public string FieldPlantSpacing { get; set; } = "";
        public string FieldNumberOfImages { get; set; } = "";
        public string FieldWeedsCoverPercent { get; set; } = "";
        public string FieldCropCoverCVPercentRating { get; set; } = "";
        public string FieldCropCoverCVPercentColor { get; set; } = "";
        public string PlantStandDensity { get; set; } = "";
        public string Notes { get; set; } = "";
        /// <summary>
        /// Both lists start empty, so chart/image entries and zone rows can be appended directly.
        /// </summary>
        public List<ElnoRexReportChartAndImageModel> ElnoRexReportChartAndImageList { get; set; } = new List<ElnoRexReportChartAndImageModel>();
        public List<ElnoRexReportRowModel> Zone1to10Data { get; set; } = new List<ElnoRexReportRowModel>();

        /// <summary>
        /// Sets the report name and adds the ElnoRexReport.xsl resource path to the base's
        /// stylesheet resource list, leaving xslFileName empty and xslIsGenerated false.
        /// </summary>
        public ElnoRexReportXml()
        {
            xslFileName = "";
            ReportName = "ElnoRexReport";
            xslIsGenerated = false;
            xslFileResources.Add("ElnoRexReport/ElnoRexReport.xsl");
        }

        /// <summary>
        /// Passes this concrete type, so the object is serialized as ElnoRexReportXml with its own
        /// properties, not as the base report type.
        /// </summary>
        public override string toXML()
        {
            return SerializeObject(typeof(ElnoRexReportXml));
        }
    }
}
