/*
 * Defines the object tree serialized as the fertilizer equipment report: header, footer and one
 * fertilizing unit per applicator, each with a list of two-tank configuration rows. All values are
 * preformatted strings filled by the loader. The constructor registers an XSL resource under the
 * equipment report folder, and toXML serializes by this concrete type.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    [XmlType("Report")]
    public class FertilizerEquipmentVRReportXML : GenericReport
    {
        public FertilizerEquipmentVRReportHeader ReportHeader { get; set; } = new FertilizerEquipmentVRReportHeader();
        public FertilizerEquipmentVRReportFooter ReportFooter { get; set; } = new FertilizerEquipmentVRReportFooter();
        public List<FarmEquipmentVRReportFertilizingUnits> FertilizingUnits { get; set; } = new List<FarmEquipmentVRReportFertilizingUnits>();


        /// <summary>
        /// Sets the inherited report settings: the report name, one XSL resource path,
        /// xslIsGenerated false and an empty xslFileName.
        /// </summary>
        public FertilizerEquipmentVRReportXML()
        {
            xslFileName = "";
            ReportName = "FertilizerEquipmentVRReport";
            xslIsGenerated = false;
            xslFileResources.Add("FarmEquipmentVRReport/FertilizerEquipmentReport/FarmEquipmentVRReportFertilizingUnits.xsl");
        }

        public override string toXML()
        {
            System.Type type = typeof(FertilizerEquipmentVRReportXML);
            return SerializeObject(type);
        }
    }

    public class FertilizerEquipmentVRReportHeader
    {
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string ConsultantLogo { get; set; } = "";
        public string CropYear { get; set; } = "";
    }

    public class FertilizerEquipmentVRReportFooter
    {
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";
    }

    /// <summary>
    /// When held in a list, items of this type are written as FertilizingUnit elements.
    /// </summary>
    [XmlType("FertilizingUnit")]
    public class FarmEquipmentVRReportFertilizingUnits
    {
        public string FertilizingUnitName { get; set; } = "";
        public string FertilizingUnitManufacturer { get; set; } = "";
        public string FertilizingUnitModel { get; set; } = "";
        public string FertilizingUnitOperation { get; set; } = "";
        public string FertilizingUnitController { get; set; } = "";
        public string FertilizingUnitMetertype { get; set; } = "";
        public string FertilizingUnitMeterbrand { get; set; } = "";
        public string FertilizingUnitMeterModel { get; set; } = "";
        public string FertilizingUnitApplicatortype { get; set; } = "";
        public string FertilizingUnitApplicatorwidth { get; set; } = "";
        /// <summary>
        /// Holds Yes or No, set from the unit's boolean sectional control.
        /// </summary>
        public string FertilizingUnitSectionalControl { get; set; } = "";

        public List<FarmEquipmentVRReportFertilizingUnitConfigs> FertilizingUnitConfigs { get; set; } = new List<FarmEquipmentVRReportFertilizingUnitConfigs>();

    }

    /// <summary>
    /// Covers exactly two tanks per row. Min and max are copied as given; percentages arrive with a
    /// trailing percent sign.
    /// </summary>
    [XmlType("FertilizingUnitConfig")]
    public class FarmEquipmentVRReportFertilizingUnitConfigs
    {
        public string FertilizingUnitConfigTank1product { get; set; } = "";
        public string FertilizingUnitConfigTank1min { get; set; } = "";
        public string FertilizingUnitConfigTank1max { get; set; } = "";
        public string FertilizingUnitConfigTank2product { get; set; } = "";
        public string FertilizingUnitConfigTank2min { get; set; } = "";
        public string FertilizingUnitConfigTank2max { get; set; } = "";
        public string FertilizingUnitConfigTank1productpct { get; set; } = "";
        public string FertilizingUnitConfigTank2productpct { get; set; } = "";
       
    }

}
