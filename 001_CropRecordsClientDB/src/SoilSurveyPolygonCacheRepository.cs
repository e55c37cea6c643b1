/*
 * Hands out polygon cache objects bound to the user database of the injected data context, either
 * loaded by id or empty for filling in and saving.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class SoilSurveyPolygonCacheRepository : ISoilSurveyPolygonCacheRepository
    {
        private CRDataContext _dataContext;
        public SoilSurveyPolygonCacheRepository(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }
        /// <summary>
        /// Always returns an object; on a miss, ExistsInDatabase is false and PolyID has been reset
        /// to 0.
        /// </summary>
        public ISoilSurveyPolygonCache GetByID(int polyID)
        {
            return new SoilSurveyPolygonCache(_dataContext.UserDBInfo, polyID);
        }
        public ISoilSurveyPolygonCache CreateNew()
        {
            return new SoilSurveyPolygonCache(_dataContext.UserDBInfo);
        }
    }
}
