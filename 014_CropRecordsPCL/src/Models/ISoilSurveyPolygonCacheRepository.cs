/*
 * Fetches a cached soil survey polygon by its int ID, or creates a new one.
 */
namespace CropRecordsPCL.Models
{
    public interface ISoilSurveyPolygonCacheRepository
    {
        ISoilSurveyPolygonCache GetByID(int polyID);
        ISoilSurveyPolygonCache CreateNew();
    }
}
