using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Represents a SoilSurvey_Polygon_Obj_V1. Used by SoilSurvey_VectorLayer_Pull_Response_V1 as part of a SoilSurvey map.
    /// </summary>
    public class SoilSurvey_Polygon_Obj_V1
    {
        /// <summary>
        /// Area and Perimeter come from the survey data as given. No units are set here.
        /// </summary>
        public int PolyID { get; set; }
        public double Area { get; set; }
        public double Perimeter { get; set; }
        /// <summary>
        /// The list starts empty, so a polygon with no components can still be iterated.
        /// </summary>
        public System.Collections.Generic.List<SoilSurvey_CMP_Obj_V1> Components { get; set; } = new System.Collections.Generic.List<SoilSurvey_CMP_Obj_V1>();
        /// <summary>
        /// Shape holds the polygon geometry as text. It is empty when not supplied.
        /// </summary>
        public string Shape { get; set; } = "";
    }
}
