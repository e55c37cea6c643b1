/*
 * Describes one soil layer by its identifiers and horizon codes and by numeric measures such as
 * TSand, TSilt, TClay, Orgcarb, PHCA, BD and the KP values. Numeric members are short or double
 * with no initializer, so an unset measure reads as 0 and cannot be told apart from a measured
 * zero, while string members start empty instead of null. SoilSurvey_SoilName_Obj_V1 holds these
 * in its Layers list.
 */
namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Represents a single SoilSurvey_SoilLayer object. Used by class SoilSurvey_SoilName_Obj_V1
    /// </summary>
    public class SoilSurvey_SoilLayer_Obj_V1
    {
        public string SoilID { get; set; } = "";
        /// <summary>
        /// UDepth and LDepth are shorts, so each holds whole values from -32768 to 32767 only.
        /// </summary>
        public short UDepth { get; set; }
        public short LDepth { get; set; }
        public string Province { get; set; } = "";
        public string SoilCode { get; set; } = "";
        public string Modifier { get; set; } = "";
        public string Profile { get; set; } = "";
        public string LayerNo { get; set; } = "";
        public string HznLit { get; set; } = "";
        public string HznMas { get; set; } = "";
        public string HznSuf { get; set; } = "";
        public string HznMod { get; set; } = "";
        public short Cofrag { get; set; }
        public short VFSand { get; set; }
        public short TSand { get; set; }
        public short TSilt { get; set; }
        public short TClay { get; set; }
        public string DOMSand { get; set; } = "";
        public double Orgcarb { get; set; }
        public double PHCA { get; set; }
        public double PH2 { get; set; }
        public short Bases { get; set; }
        public short CEC { get; set; }
        public double KSat { get; set; }
        public short KP0 { get; set; }
        public short KP10 { get; set; }
        public short KP33 { get; set; }
        public short KP1500 { get; set; }
        public double BD { get; set; }
        public short EC { get; set; }
        public short CACO3 { get; set; }
        public short Vonpost { get; set; }
        public short Wood { get; set; }
    }
}
