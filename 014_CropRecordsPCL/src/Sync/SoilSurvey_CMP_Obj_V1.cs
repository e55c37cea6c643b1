/*
 * Holds one component of a soil survey polygon, with its slope, stone, percent and soil
 * identifiers, plus the nested soil name record. Strings default to empty and SoilName to a new
 * instance, so a freshly built component can be read through SoilName without a null check, while
 * PolyID, CMP, Percent and CMPID start at zero.
 */
namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Represents a SoilSurvey_CMP_Obj object. Used by SoilSurvey_Polygon_Obj_V1
    /// </summary>
    public class SoilSurvey_CMP_Obj_V1
    {
        public int PolyID { get; set; }
        public string Slope { get; set; } = "";
        public string Stone { get; set; } = "";
        public string LOCSF { get; set; } = "";
        public short CMP { get; set; }
        public short Percent { get; set; }
        public string Province { get; set; } = "";
        public string SoilCode { get; set; } = "";
        public string Modifier { get; set; } = "";
        public string Profile { get; set; } = "";
        public string SoilID { get; set; } = "";
        public int CMPID { get; set; }
        public SoilSurvey_SoilName_Obj_V1 SoilName { get; set; } = new SoilSurvey_SoilName_Obj_V1();
    }
}
