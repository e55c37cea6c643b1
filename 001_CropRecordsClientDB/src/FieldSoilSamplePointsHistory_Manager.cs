using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Registered as a single shared instance through dependency injection.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    public class FieldSoilSamplePointsHistory_Manager
    {
        #region "GetByEither Options"
        /// <summary>
        /// Tries to get the Field Sample Points used on the field based on the latest points recorded
        /// </summary>
        /// <param name="dbinfo">The database in use</param>
        /// <param name="fieldID">The given field</param>
        /// <param name="fieldSoilSamplePointsHistories">The list of histories</param>
        public bool TryGetFieldSoilSamplePointHistories(DBInfo dbinfo, Guid fieldID, out List<FieldSoilSamplePointsHistory> fieldSoilSamplePointsHistories)
        {
            // Soft-deleted rows are left out and the newest comes first, so item 0 is the latest
            // set of points on the field. The list is empty, not null, when nothing matches or the
            // query fails.
            bool returnBool;
            string SQL = "SELECT * FROM fieldsoilsamplepointshistories WHERE fieldid=@fieldid AND deleted=0 ORDER BY timestampticks DESC";

            var SQLArgs = new List<(string, object)>();
            SQLArgs.Add(("@fieldid", fieldID));
            fieldSoilSamplePointsHistories = new List<FieldSoilSamplePointsHistory>();

            if (returnBool = SQLiteHelper.TryQuery(dbinfo, SQL, SQLArgs, out DataTable data))
            {
                foreach (DataRow dr in data.Rows)
                {
                    var history = new FieldSoilSamplePointsHistory(dbinfo);
                    history.LoadFromDataRow(dr);
                    fieldSoilSamplePointsHistories.Add(history);
                }
                data.Dispose();
            }
            return returnBool;
        }
        #endregion
    }
}
