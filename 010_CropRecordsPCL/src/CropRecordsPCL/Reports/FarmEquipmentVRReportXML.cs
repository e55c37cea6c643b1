/*
 * Defines the object tree serialized as the air seeder equipment report. It has a header with farm
 * name and logo path, a footer with consultant details and print date, and one seeding unit per
 * air seeder. Each seeding unit holds the air cart, its controller, the air drill and a list of
 * tank configurations. Every value is a preformatted string, and the constructor registers the XSL
 * resource. Each tank configuration carries five slots per tank attribute, plus three true/false
 * flag strings that the loader derives from the controller, the cart manufacturer and the tank
 * operations.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// XmlType gives this type the name Report in the serialized output.
    /// </summary>
    [XmlType("Report")]
    public class FarmEquipmentVRReportXML : GenericReport
    {
        public FarmEquipmentVRReportHeader Header { get; set; } = new FarmEquipmentVRReportHeader();
        public FarmEquipmentVRReportFooter Footer { get; set; } = new FarmEquipmentVRReportFooter();
        public List<FarmEquipmentVRReportSeedingUnit> SeedingUnits { get; set; } = new List<FarmEquipmentVRReportSeedingUnit>();
      

        /// <summary>
        /// Sets the inherited report settings: the report name, one XSL resource path,
        /// xslIsGenerated false and an empty xslFileName.
        /// </summary>
        public FarmEquipmentVRReportXML()
        {
            xslFileName = "";
            ReportName = "FarmEquipmentVRReport";
            xslIsGenerated = false;
            xslFileResources.Add("FarmEquipmentVRReport/FarmEquipmentVRReport.xsl");

        }

        /// <summary>
        /// Passes its own concrete type to the inherited SerializeObject, so the header, footer and
        /// seeding units declared here are the members it works from.
        /// </summary>
        public override string toXML()
        {
            System.Type type = typeof(FarmEquipmentVRReportXML);
            return SerializeObject(type);
        }
    }

    /// <summary>
    /// XmlType renames the serialized element types to Header, Footer, SeedingUnit and
    /// TankConfiguration.
    /// </summary>
    [XmlType("Header")]
    public class FarmEquipmentVRReportHeader
    {
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string ConsultantLogo { get; set; } = "";
        public string CropYear { get; set; } = "";
    }

    [XmlType("Footer")]
    public class FarmEquipmentVRReportFooter
    {
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";
    }

    /// <summary>
    /// One entry per air seeder. Cart and drill details are single values, so when there are
    /// several, the loader leaves the last cart and drill it read.
    /// </summary>
    [XmlType("SeedingUnit")]
    public class FarmEquipmentVRReportSeedingUnit
    {
        public string SeedingUnitName { get; set; } = "";

        /// <summary>
        /// Default title; the loader leaves it in place.
        /// </summary>
        public string ReportTitle { get; set; } = "Aircart";
        public string SeedingUnitAirCartsManufacturer { get; set; } = "";
        public string SeedingUnitAirCartsModel { get; set; } = "";

        public string SeedingUnitAirCartsDescription { get; set; } = "";

        public string SeedingUnitAirCartsController { get; set; } = "";

        /// <summary>
        /// The loader appends one entry per tank configuration of every air cart on the unit, in
        /// read order.
        /// </summary>
        public List<FarmEquipmentVRReportSeedingUnitTankconfigs> TankConfigurations { get; set; } = new List<FarmEquipmentVRReportSeedingUnitTankconfigs>();

        // AirDrill details
        public string AirDrillManufacturer { get; set; } = "";
        public string AirDrillModel { get; set; } = "";
        public string AirDrillDrillWidth { get; set; } = "";
        public string AirDrillRowSpacing { get; set; } = "";
        public string AirDrillOpenerType { get; set; } = "";
        public string AirDrillOpenerWidth { get; set; } = "";
        public string AirDrillPacker { get; set; } = "";

        // Tank names
        public string Tank1Name { get; set; } = "Tank1";
        /// <summary>
        /// The defaults Tank1 to Tank5 are all blanked by the loader for an X30 controller or a
        /// John Deere cart, and nothing sets them back.
        /// </summary>
        public string Tank2Name { get; set; } = "Tank2";
        public string Tank3Name { get; set; } = "Tank3";
        public string Tank4Name { get; set; } = "Tank4";
        public string Tank5Name { get; set; } = "Tank5";

    } // end of FarmEquipmentVRReportSeedingUnit class

    /// <summary>
    /// Slots 1 to 5 map to indexes 0 to 4 of the source configuration's tank arrays.
    /// </summary>
    [XmlType("TankConfiguration")]
    public class FarmEquipmentVRReportSeedingUnitTankconfigs
    {
        public string TankConfigurationType { get; set; } = "";
        public string TankConfigTank1 { get; set; } = "";
        public string TankConfigTank2 { get; set; } = "";
        public string TankConfigTank3 { get; set; } = "";
        public string TankConfigTank4 { get; set; } = "";
        public string TankConfigTank5 { get; set; } = "";

        public string Tank1Operation { get; set; } = "";
        public string Tank2Operation { get; set; } = "";
        public string Tank3Operation { get; set; } = "";
        public string Tank4Operation { get; set; } = "";
        public string Tank5Operation { get; set; } = "";

        public string Tank1Product { get; set; } = "";
        public string Tank2Product { get; set; } = "";
        public string Tank3Product { get; set; } = "";
        public string Tank4Product { get; set; } = "";
        public string Tank5Product { get; set; } = "";

        public string Tank1Pct { get; set; } = "";
        public string Tank2Pct { get; set; } = "";
        public string Tank3Pct { get; set; } = "";
        public string Tank4Pct { get; set; } = "";
        public string Tank5Pct { get; set; } = "";

        public string Tank1FertPlacement { get; set; } = "";
        public string Tank2FertPlacement { get; set; } = "";
        public string Tank3FertPlacement { get; set; } = "";
        public string Tank4FertPlacement { get; set; } = "";
        public string Tank5FertPlacement { get; set; } = "";

        public string Tank1Rate { get; set; } = "";
        public string Tank2Rate { get; set; } = "";
        public string Tank3Rate { get; set; } = "";
        public string Tank4Rate { get; set; } = "";
        public string Tank5Rate { get; set; } = "";

        /// <summary>
        /// These hold the strings true or false. ShowRates is true when any tank's operation is
        /// Inoculant; the other two are false for an X30 controller or a John Deere cart.
        /// </summary>
        public string ShowRates { get; set; } = "";
        public string ShowPercentages { get; set; } = "";
        public string ShowTankSizes { get; set; } = "";

    }
}
