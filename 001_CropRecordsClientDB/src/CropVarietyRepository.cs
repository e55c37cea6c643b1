/*
 * Serves crop varieties to callers through ICropVarietyRepository, all against the user database
 * in the injected data context. Single varieties are built through CropVariety. GetCropVarieties
 * runs one joined query and turns each row into a CropVarietyDto with display strings built from
 * the crop name.
 */
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingletonAsInterfaces]
    public class CropVarietyRepository : ICropVarietyRepository
    {

        private CRDataContext _crDataContext;
        private readonly ISRSQLiteTimingLogger _timingLogger;

        public CropVarietyRepository(CRDataContext dataContext)
        {
            _crDataContext = dataContext;
            _timingLogger = SQLLiteTimingLoggerFactory.GetTimingLogger();
        }

        public ICropVariety GetByID(Guid id)
        {
            return new CropVariety(_crDataContext.UserDBInfo, id);
        }

        /// <summary>
        /// Returns only varieties where both the variety and its crop are neither deleted nor
        /// obsolete and the crop's country equals the argument. When the argument is "Canada" in
        /// any letter case, crops with an empty country also qualify. country must not be null,
        /// since Equals is called on it.
        /// </summary>
        public IEnumerable<ICropVarietyProperties> GetCropVarieties(string country, CancellationToken cancelToken)
        {
            List<ICropVarietyProperties> cropVarieties = new List<ICropVarietyProperties>();

            string sql = @"SELECT cv.cropvarietyid, c.cropid, c.crop, cv.cropvariety
FROM crops c
INNER JOIN cropvarieties cv on cv.cropid = c.cropid
WHERE c.deleted = false and c.obsolete = false AND cv.deleted = false AND cv.obsolete = false";

            if (country.Equals("Canada", StringComparison.InvariantCultureIgnoreCase))
            {
                sql = sql + " AND (c.country = @country OR c.country = '');";
            }
            else
            {
                sql = sql + " AND c.country = @country;";
            }
            
            using (SQLiteConnection connection = new SQLiteConnection(_crDataContext.UserDBInfo.ConnectionString))
            {
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    // Opens the connection without taking the DatabaseLocker lock that Crop uses.
                    connection.Open();
                    
                    cmd.Parameters.AddWithValue("@country", country);
                    
                    using (var da = new SRSQLiteDataAdapter(cmd, _timingLogger))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                    
                        foreach (DataRow dr in dt.Rows)
                        {
                            // new Guid throws if a stored id is not a valid Guid string, so one
                            // bad row stops the whole method.
                            var cropVarietyDto = new CropVarietyDto
                            {
                                CropVarietyID = new Guid(dr["cropvarietyid"].ToString() ?? string.Empty),
                                CropID = new Guid(dr["cropid"].ToString() ?? string.Empty),
                                Description = dr["cropvariety"].ToString() ?? string.Empty
                            };

                            var crop = dr["crop"].ToString() ?? string.Empty;
                        
                            // Both display strings combine the crop name with the variety
                            // description, one with brackets and one with a dash.
                            cropVarietyDto.CropAndVarietyString = cropVarietyDto.CropAndVarietyStringWithBrackets(crop);
                            cropVarietyDto.CropAndVarietyString2 = cropVarietyDto.CropAndVarietyStringWithDash(crop);
                        
                            cropVarieties.Add(cropVarietyDto);
                        }
                    }
                }
            }
            
            return cropVarieties;
        }

        /// <summary>
        /// Returns an unsaved variety bound to the user database; it gets a row only when it is
        /// saved.
        /// </summary>
        public ICropVariety CreateNew()
        {
            return new CropVariety(_crDataContext.UserDBInfo);
        }
    }
}
