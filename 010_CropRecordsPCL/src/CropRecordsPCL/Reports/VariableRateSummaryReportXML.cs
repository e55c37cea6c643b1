/*
 * Models the XML of the variable-rate summary report: a report object holding a list of fields and
 * a page footer. Each field carries its header, land and crop history, summary table, per-zone
 * figures, nutrient averages, cost figures and product summary rows. Apart from constructors and
 * toXML, InitializeZones is the one method with logic, and it builds the numbered zone list. All
 * other values are assigned from outside and rendered through the listed stylesheets.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Nutrients;
using CropRecordsPCL.Reports.ReportComponents;
using Scrutor;
using System.Collections.Generic;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports;

/// <summary>
/// These are public fields with no defaults, so each stays null until it is set.
/// </summary>
public class VariableRateSummaryReportHeader
{
    public string ConsultantLogo;
    public string FarmName;
    public string Date;
}

[SRDITransient]
public class VariableRateSummaryReportXML : GenericReport
{
    /// <summary>
    /// This is a public field, so XmlSerializer writes it like a property; each entry is one field
    /// of the report.
    /// </summary>
    public List<VariableRateSummaryReportXMLField> Fields = new List<VariableRateSummaryReportXMLField>();

    public CR_Page_Footer PageFooter { get; set; } = new CR_Page_Footer();

    public VariableRateSummaryReportXML()
    {
        ReportName = "VRSummaryReport";
        xslIsGenerated = false;
        // These stylesheets are also named in the combined prescription summary report's list.
        xslFileResources.Add("VariableRateSummaryReport/VariableRateSummaryReport.xsl");
        xslFileResources.Add("VariableRateSummaryReport/VariableRateSummaryReportTemplate.xsl");
        xslFileResources.Add("Master.xsl");
        xslFileResources.Add("ReportComponents/SectionHeader.xsl");
        xslFileResources.Add("ReportComponents/SummaryTable.xsl");
        xslFileResources.Add("VariableRateSummaryReport/VariableRateSummaryHeader.xsl");
        xslFileResources.Add("VariableRateSummaryReport/VariableRateSummaryFooter.xsl");
        xslFileResources.Add("VariableRateSummaryReport/VariableRateSummaryReportNutrientSummary.xsl");
        xslFileResources.Add("VariableRateSummaryReport/VariableRateSummaryReportProductSummary.xsl");
    }

    public override string toXML()
    {
        return SerializeObject(typeof(VariableRateSummaryReportXML));
    }
}

/// <summary>
/// One field page of the summary report. Its string members mostly default to empty text, so they
/// serialize as empty elements instead of being left out.
/// </summary>
public class VariableRateSummaryReportXMLField
{
    public string                                               FieldName                   { get; set; } = "";
    public string                                               Acres                       { get; set; } = "";
    public string                                               AcresGPS                    { get; set; } = string.Empty;
    public string                                               AcresUnitHeader             { get; set; } = "";
    public string                                               AcresUnitAbbreviation       { get; set; } = "";
    public string                                               YieldGoalUnitHeader         { get; set; } = "";
    public string                                               Landlocation                { get; set; } = string.Empty;
    public string                                               CurrentCrop                 { get; set; } = string.Empty;
    public string                                               CurrentCropYear             { get; set; } = string.Empty;
    public string                                               LastCrop                    { get; set; } = string.Empty;
    public string                                               LastCropYear                { get; set; } = string.Empty;
    public string                                               LastCrop2                   { get; set; } = string.Empty;
    public string                                               LastCropYear2               { get; set; } = string.Empty;
    public VariableRateSummaryReportHeader                      Header                      = new VariableRateSummaryReportHeader();
    public SummaryTableXml                                      SummaryTable                = new SummaryTableXml();
    /// <summary>
    /// Zones stays null until InitializeZones is called, and XmlSerializer leaves a null list out
    /// of the XML.
    /// </summary>
    public List<VariableRateSummaryReportXMLFieldZone>          Zones;
    public int                                                  YieldGoalAverage;
    public SolverNutrients                                      NPKSAverage                 = new SolverNutrients();
    public int                                                  CostPerAcreColumnWidth      { get; set; } = 131;
    public List<string>                                         IncludedMicronutrientAverages { get; set; } = new List<string>();
    public List<string>                                         IncludedMicronutrients      { get; set; } = new List<string>();
    /// <summary>
    /// TotalZoneAcres, AverageCostPerAcreString, CropFertilityPlanSubReport and ProductRows have no
    /// initializer, so they are null until assigned.
    /// </summary>
    public string                                               TotalZoneAcres              { get; set; } 
    public double                                               AverageCostPerAcre          { get; set; }
    public string                                               AverageCostPerAcreString    { get; set; }
    public CropFertilityPlanReportXML                           CropFertilityPlanSubReport  { get; set; } 
    public List<ProductSummaryTableRowXML>                      ProductRows                 { get; set; }
    
    /// <summary>
    /// Replaces any existing zones with a new list numbered from 1. A count of 3 gives ZoneNum "1",
    /// "2" and "3", and a count of zero or less gives an empty list.
    /// </summary>
    public void InitializeZones( int zoneCount )
    {
        Zones = new List<VariableRateSummaryReportXMLFieldZone>();

        for( int i = 0; i < zoneCount; i++ )
        {
            Zones.Add(new VariableRateSummaryReportXMLFieldZone(i + 1));
        }
    }
}
public class VariableRateSummaryReportXMLFieldZone
{
    /// <summary>
    /// XmlSerializer needs this parameterless constructor, and a zone made this way keeps ZoneNum
    /// "1".
    /// </summary>
    public VariableRateSummaryReportXMLFieldZone() { }
    public VariableRateSummaryReportXMLFieldZone( int zoneNum ) { ZoneNum = zoneNum.ToString(); }

    public string                                               ZoneNum                     = "1";
    public string                                               ZoneColor                   = "#FFFFFF";
    public string                                               ZoneName                    = "#FFFFFF";
    public string                                               ZoneAcres                   = string.Empty;
    /// <summary>
    /// ZoneYieldGoal and CostPerAcre are numeric, while CostPerAcreString is a separate text value
    /// that nothing here derives from CostPerAcre.
    /// </summary>
    public double                                               ZoneYieldGoal;
    public double                                               CostPerAcre;
    public string                                               CostPerAcreString;
    public NPKS_lbsPerAcre                                      NPKS                        = new NPKS_lbsPerAcre();
    /// <summary>
    /// The quantity set is neither written to nor read from XML; among the zone's nutrient members,
    /// only NPKS and IncludedMicronutrientValues reach the report.
    /// </summary>
    [XmlIgnore]
    public NutrientQuantitySet                                  NPKSQuantitySet;
    public List<string>                                         IncludedMicronutrientValues = new List<string>();
}
