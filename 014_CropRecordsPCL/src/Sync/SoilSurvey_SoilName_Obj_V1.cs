/*
 * Describes a named soil by its SoilID, Province, SoilCode, Modifier and Profile, along with
 * descriptive text fields, several of which come in numbered sets such as PMTex1 to PMTex3 or
 * Order2 and Order3, and the layers beneath it. Every string starts empty and Layers starts as an
 * empty list, so a default instance can be iterated and read without null checks. It sits inside
 * SoilSurvey_CMP_Obj_V1 as SoilName, which in turn lies in a polygon's Components list.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Represents a SoilSurvey_SoilName_Obj_V1 object.
    /// </summary>
    public class SoilSurvey_SoilName_Obj_V1
    {
        public string SoilID { get; set; } = "";
        public string Province { get; set; } = "";
        public string SoilCode { get; set; } = "";
        public string Modifier { get; set; } = "";
        public string Profile { get; set; } = "";
        public string SoilName { get; set; } = "";
        public string Kind { get; set; } = "";
        public string WaterTBL { get; set; } = "";
        public string RootRestri { get; set; } = "";
        public string RestrType { get; set; } = "";
        public string Drainage { get; set; } = "";
        public string PMTex1 { get; set; } = "";
        public string PMTex2 { get; set; } = "";
        public string PMTex3 { get; set; } = "";
        public string PMChem1 { get; set; } = "";
        public string PMChem2 { get; set; } = "";
        public string PMChem3 { get; set; } = "";
        public string MDep1 { get; set; } = "";
        public string MDep2 { get; set; } = "";
        public string MDep3 { get; set; } = "";
        public string Order2 { get; set; } = "";
        public string GGroup2 { get; set; } = "";
        public string SGroup2 { get; set; } = "";
        public string Order3 { get; set; } = "";
        public string GGroup3 { get; set; } = "";
        public string SGroup3 { get; set; } = "";

        public List<SoilSurvey_SoilLayer_Obj_V1> Layers { get; set; } = new List<SoilSurvey_SoilLayer_Obj_V1>();
    }
}
