/*
 * A cached soil survey polygon keyed by an int PolyID, held both as JSON text and as a
 * SoilSurvey_Polygon_Obj_V1 object.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.Models
{
    public interface ISoilSurveyPolygonCache
    {
        bool ExistsInDatabase { get; set; }
        string PolygonJson { get; set; }
        int PolyID { get; set; }
        SoilSurvey_Polygon_Obj_V1 SoilSurvey_Polygon_Obj_V1 { get; set; }

        void Delete();

        bool Load(int polyID);

        void Save();
    }
}
