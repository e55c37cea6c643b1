/*
 * Defines the serializable classes for a variable-rate map report: a field with its page header,
 * footer, soil tests and a fixed set of zones, each zone holding five product strings and nutrient
 * values. The classes are shaped for XmlSerializer, so XmlType and XmlElement decide the XML
 * names, and computed properties carry empty setters so they are still written out. Nutrient
 * numbers are kept in NPKS_lbsPerAcre objects and exposed only as strings. Each constructor fills
 * its collections, so a new field already holds zones numbered from 1.
 */
using SkiaSharp;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// One zone row of a field; the XmlType name is what the serializer uses for this type in the
    /// XML, for example for each item of a field's ZoneProducts list.
    /// </summary>
    [XmlType("ZoneProduct")]
    public class VariableRateMapReportFieldZone
    {
        public string ZoneNum { get; set; } = "1";
        public string ZoneColor { get; set; } = "#FFFFFF";
        public string ZoneName { get; set; } = "#FFFFFF";
        /// <summary>
        /// The five numbered properties map to array slots 0 to 4, so ZoneProduct1 reads and writes
        /// ZoneProducts[0].
        /// </summary>
        public string ZoneProduct1 { get { return ZoneProducts[0]; } set { ZoneProducts[0] = value; } }
        public string ZoneProduct2 { get { return ZoneProducts[1]; } set { ZoneProducts[1] = value; } }
        public string ZoneProduct3 { get { return ZoneProducts[2]; } set { ZoneProducts[2] = value; } }
        public string ZoneProduct4 { get { return ZoneProducts[3]; } set { ZoneProducts[3] = value; } }
        public string ZoneProduct5 { get { return ZoneProducts[4]; } set { ZoneProducts[4] = value; } }
        /// <summary>
        /// XmlSerializer includes only public properties that have both a get and a set accessor,
        /// so these empty setters keep the computed values in the output; values read back from XML
        /// are discarded and recomputed from npks.
        /// </summary>
        public string N { get { return npks.N.ToString(); } set { } }
        public string P { get { return npks.P.ToString(); } set { } }
        public string K { get { return npks.K.ToString(); } set { } }
        public string S { get { return npks.S.ToString(); } set { } }
        public string Cu { get { return npks.Cu.ToString(); } set { } }
        public string B { get { return npks.B.ToString(); } set { } }
        public string Zn { get { return npks.Zn.ToString(); } set { } }
        public string Mn { get { return npks.Mn.ToString(); } set { } }
        public string Fe { get { return npks.Fe.ToString(); } set { } }
        public string Mg { get { return npks.Mg.ToString(); } set { } }
        public string Ca { get { return npks.Ca.ToString(); } set { } }
        public string MicroNutrients { get { return npks.GetMicroNutrientString(); } set { } }
        public string ZoneAcres1 { get; set; } = "";
        public string ZoneYieldGoal1 { get; set; } = "";

        /// <summary>
        /// Public fields would also be serialized, so XmlIgnore keeps the raw array and the npks
        /// object out of the XML, leaving only the string properties that wrap them.
        /// </summary>
        [XmlIgnore]
        public string[] ZoneProducts = new string[5];
        [XmlIgnore]
        public NPKS_lbsPerAcre npks = new NPKS_lbsPerAcre();
        /// <summary>
        /// Every slot starts as an empty string rather than null, so each ZoneProductN getter
        /// returns text from the start.
        /// </summary>
        public VariableRateMapReportFieldZone()
        {
            for (int i = 0; i < 5; i++)
            {
                ZoneProducts[i] = "";
            }
        }
    }
    /// <summary>
    /// Root data for one field's report page; string properties default to empty so unset values
    /// still serialize as text.
    /// </summary>
    [XmlType("Field")]
    public class VariableRateMapReportField
    {

        public VariableRateMapReportHeader PageHeader { get; set; } = new VariableRateMapReportHeader();
        public VariableRateMapReportFooter PageFooter { get; set; } = new VariableRateMapReportFooter();
        public List<VariableRateMapReportFieldZone> ZoneProducts { get; set; } = new List<VariableRateMapReportFieldZone>();
        /// <summary>
        /// The initializer runs before the constructor body, so the loop below sees 10 and creates
        /// 10 zones; changing it afterwards does not add or remove zones.
        /// </summary>
        public int NumZones { get; set; } = 10;

        public string FieldName { get; set; } = "";
        public string Acres { get; set; } = "";
        public string AcresGPS { get; set; } = "";
        public string LandLocation { get; set; } = "";
        public string CurrentCrop { get; set; } = "";
        public string CurrentCropYear { get; set; } = "";
        public string LastCrop { get; set; } = "";
        public string LastCropYear { get; set; } = "";
        public string LastCrop2 { get; set; } = "";
        public string LastCropYear2 { get; set; } = "";
        public string YieldGoal { get; set; } = "";
        public string VRMap1Path { get; set; } = "";
        public string VRLegend1Path { get; set; } = "";
        public string VRMap2Path { get; set; } = "";
        public string Map2Name { get; set; } = "";
        public string PrescriptionFileName { get; set; } = "";
        public string MachineController { get; set; } = "";
        public string Product1 { get; set; } = "";
        public string Product1Unit { get; set; } = "";
        public string Product2 { get; set; } = "";
        public string Product3 { get; set; } = "";
        public string Product4 { get; set; } = "";
        public string Product5 { get; set; } = "";
        public string YieldGoalAverage { get; set; } = "";
        public string ProteinGoal { get; set; } = "";
        public string Product1Avg { get; set; } = "";
        public string Product2Avg { get; set; } = "";
        public string Product3Avg { get; set; } = "";
        public string Product4Avg { get; set; } = "";
        public string Product5Avg { get; set; } = "";
        public string Notes { get; set; } = "";
        public string N1Title { get; set; } = "";
        public string N2Title { get; set; } = "";
        public string N3Title { get; set; } = "";
        public int SoilTestFormat { get; set; } = 1;
        public string PrescriptionType { get; set; } = "";
        public List<VariableRateMapReportSoilTest> SoilTests { get; set; } = new List<VariableRateMapReportSoilTest>();
        public string PercentOfFieldOff { get; set; } = "";
        public string YieldGoalUnits { get; set; } = "";
        public string AcresUnitHeading { get; set; } = "";
        public string AcresUnitHeadingShort { get; set; } = "";
        public NPKS_lbsPerAcre NutrientAverage { get; set; } = new NPKS_lbsPerAcre();
        /// <summary>
        /// Same pattern as a zone's nutrient properties: each AVG string is read from
        /// NutrientAverage, and its empty setter only lets XmlSerializer include it.
        /// </summary>
        public string NAVG { get { return NutrientAverage.N.ToString(); } set { } }
        public string PAVG { get { return NutrientAverage.P.ToString(); } set { } }
        public string KAVG { get { return NutrientAverage.K.ToString(); } set { } }
        public string SAVG { get { return NutrientAverage.S.ToString(); } set { } }
        public string CuAVG { get { return NutrientAverage.Cu.ToString(); } set { } }
        public string BAVG { get { return NutrientAverage.B.ToString(); } set { } }
        public string ZnAVG { get { return NutrientAverage.Zn.ToString(); } set { } }
        public string MnAVG { get { return NutrientAverage.Mn.ToString(); } set { } }
        public string FeAVG { get { return NutrientAverage.Fe.ToString(); } set { } }
        public string MgAVG { get { return NutrientAverage.Mg.ToString(); } set { } }
        public string CaAVG { get { return NutrientAverage.Ca.ToString(); } set { } }
        public string MicroNutrientsAVG { get { return NutrientAverage.GetMicroNutrientString(); } set { } }

        /// <summary>
        /// Zones are numbered from i, giving ZoneNum values "1" through "10" with the default
        /// NumZones.
        /// </summary>
        public VariableRateMapReportField()
        {
            for (int i = 1; i <= NumZones; i++)
            {
                var newFieldZone = new VariableRateMapReportFieldZone();
                newFieldZone.ZoneNum = i.ToString();
                ZoneProducts.Add(newFieldZone);
            }
        }
    }

    /// <summary>
    /// Header block written under the PageHeader type name; every value starts empty.
    /// </summary>
    [XmlType("PageHeader")]
    public class VariableRateMapReportHeader
    {
        public string ConsultantLogo { get; set; } = "";

        public string FarmName { get; set; } = "";
        public string Date { get; set; } = "";
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";


    }



    [XmlType("PageFooter")]
    public class VariableRateMapReportFooter
    {
        /// <summary>
        /// The property keeps the name ReportDate in code, but the serializer writes it as a
        /// DatePrinted element.
        /// </summary>
        [XmlElement("DatePrinted")]
        public string ReportDate { get; set; } = "";
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
    }

   
}
