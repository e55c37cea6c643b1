/*
 * Defines the object graph serialized to XML for the farm yield report. A root holds a header, a
 * footer and a list of farms; each farm holds crop plantings with yields, harvesting notes and job
 * changes. The root names its stylesheet resource and serializes itself through the base class.
 * Every string and list starts non-null, so XmlSerializer writes an element for each one instead
 * of leaving it out.
 */
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports;

[XmlType("Report")]
public class FarmYieldReportXML :GenericReport
{
    /// <summary>
    /// The stylesheet is named by the resource path added below, while xslFileName stays empty.
    /// </summary>
    public FarmYieldReportXML() : base()
    {
        xslFileName = "";
        ReportName = "FarmYieldReport";
        xslIsGenerated = false;
        xslFileResources.Add("FarmYieldReport/FarmYieldReport.xsl");
    }
    public FarmYieldReportHeader ReportHeader {  get; set; } = new FarmYieldReportHeader();
    public FarmYieldReportFooter ReportFooter { get; set; } = new FarmYieldReportFooter();
    public List<FarmYieldReportFarm> Farms {  get; set; } = new List<FarmYieldReportFarm>();

    /// <summary>
    /// Passing this type rather than the base type lets the serializer see the derived properties.
    /// </summary>
    public override string toXML()
    {
        return base.SerializeObject(typeof(FarmYieldReportXML));
    }
}


/// <summary>
/// XmlType sets the element name for items in the Farms list, so each farm is written as a Farm
/// element.
/// </summary>
[XmlType("Farm")]
public class FarmYieldReportFarm
{
    public string FarmName { get; set; } = "";
    public string CropYear { get; set; } = "";
    public List<FarmYieldReportCropPlanting> CropPlantings { get; set; } = new List<FarmYieldReportCropPlanting>();
}


[XmlType("CropPlanting")]
public class FarmYieldReportCropPlanting
{
    public string FieldName { get; set; } = "";
    public string AcresNominal { get; set; } = "";
    public string HarvestedStatus { get; set; } = "";
    public string HarvestedDate { get; set; } = "";
    public string Crop { get; set; } = "";
    public List<FarmYieldReportCropPlantingYield> CropPlantingYields { get; set; } = new List<FarmYieldReportCropPlantingYield>();
    public List<FarmYieldReportHarvestingNote> HarvestingNotes { get; set; } = new List<FarmYieldReportHarvestingNote>();
    public List<FarmYieldReportJobChange> JobChanges { get; set; } = new List<FarmYieldReportJobChange>();
}


[XmlType("CropPlantingYield")]
public class FarmYieldReportCropPlantingYield()
{
    public string Yield { get; set; } = "";
    public string Protein { get; set; } = "";
    public string BushelWeight { get; set; } = "";
    public string Dockage { get; set; } = "";
    public string PercentGreen { get; set; } = "";
    public string PercentFusarium { get; set; } = "";
}


[XmlType("HarvestingNote")]
public class FarmYieldReportHarvestingNote
{
    public string NoteAuthor { get; set; } = "";
    public string NoteText { get; set; } = "";
    public string NoteDate { get; set; } = "";
}


[XmlType("JobChange")]
public class FarmYieldReportJobChange
{
    public string ChangeString { get; set; } = "";
}


/// <summary>
/// Header and footer appear only as single properties, so their elements take the property names
/// ReportHeader and ReportFooter.
/// </summary>
public class FarmYieldReportHeader
{
    public string FarmName { get; set; } = "";
    public string FieldName { get; set; } = "";
    public string ConsultantLogo {  get; set; } = "";
}


public class FarmYieldReportFooter
{
    public string ConsultantInfoLine1 { get; set; } = "";  
    public string ConsultantInfoLine2 { get; set; } = "";
    public string DatePrinted { get; set; } = "";
}
