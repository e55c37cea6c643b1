/*
 * Stores a polygon in the cache only when no row with its id exists yet, so an already cached copy
 * is never overwritten.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    public static class SoilSurveyPolygonCache_Manager
    {
        public static void CachePolygon(DBInfo dbinfo, SoilSurvey_Polygon_Obj_V1 polygonObj)
        {
            SoilSurveyPolygonCache cachedPolygon = new SoilSurveyPolygonCache(dbinfo, polygonObj.PolyID);
            if(!cachedPolygon.ExistsInDatabase)
            {
                // The id must be set again because a failed load resets PolyID to 0.
                cachedPolygon.PolyID = polygonObj.PolyID;
                cachedPolygon.SoilSurvey_Polygon_Obj_V1 = polygonObj;
                cachedPolygon.Save();
            }
        }
    }
}
