/*
 * Gives callers soil sampling history rows from the current user's database through CRDataContext.
 * GetByID and CreateNew return FieldSoilSamplingHistory objects bound to UserDBInfo.
 * GetAllForField runs one query under the shared DatabaseLocker lock and loads each returned row.
 * Every method returns null or an empty list when no user database is set.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilSamples;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class FieldSoilSamplingHistoryRepository : IFieldSoilSamplingHistoryRepository
    {
        private CRDataContext _dataContext;

        public FieldSoilSamplingHistoryRepository(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public IFieldSoilSamplingHistory? GetByID(Guid id)
        {
            // With no data context or no user database there is nothing to read from, so null is
            // returned instead of throwing.
            if (_dataContext == null || _dataContext.UserDBInfo == null) return null;
            return new FieldSoilSamplingHistory(_dataContext.UserDBInfo, id);
        }

        public IFieldSoilSamplingHistory? CreateNew()
        {
            if (_dataContext == null || _dataContext.UserDBInfo == null) return null;
            return new FieldSoilSamplingHistory(_dataContext.UserDBInfo);
        }

        public List<IFieldSoilSamplingHistory> GetAllForField(Guid fieldId)
        {
            if (_dataContext == null || _dataContext.UserDBInfo == null) 
                return new List<IFieldSoilSamplingHistory>();

            List<IFieldSoilSamplingHistory> results = new List<IFieldSoilSamplingHistory>();
            // Rows flagged deleted are left out, and the rest come back sorted by pointnumber, for
            // example 1, 2, 3.
            string query = @"SELECT * FROM fieldsoilsamplinghistories 
                           WHERE fieldid=@fieldid
                           AND deleted=0 
                           ORDER BY pointnumber";

            // Locking on typeof(DatabaseLocker) serializes this read with every other database
            // access in this code that takes the same lock.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection connection = new SQLiteConnection(_dataContext.UserDBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                    {
                        // The field ID is bound as text, the same form in which
                        // FieldSoilSamplingHistory_FastUpdate writes it.
                        cmd.Parameters.AddWithValue("@fieldid", fieldId.ToString());
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, null))
                            {
                                da.Fill(dt);
                                if (dt.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dt.Rows)
                                    {
                                        // Each DataRow is loaded into a new object created with
                                        // the user's DBInfo.
                                        FieldSoilSamplingHistory obj = new FieldSoilSamplingHistory(_dataContext.UserDBInfo);
                                        obj.LoadFromDataRow(row);
                                        results.Add(obj);
                                    }
                                }
                            }
                        }
                    }
                    connection.Close();
                }
            }

            return results;
        }
    }
}
