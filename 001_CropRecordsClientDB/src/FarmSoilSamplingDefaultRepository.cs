/*
 * Hands out FarmSoilSamplingDefault objects bound to the data context's user database: by row ID,
 * as new unsaved objects, or as the live row for one farm. Every method returns null when the
 * context or its UserDBInfo is missing, before touching the database.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilSamples;
using System;
using System.Data;
using System.Data.SQLite;
using System.Transactions;

namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class FarmSoilSamplingDefaultRepository : IFarmSoilSamplingDefaultRepository
    {
        private CRDataContext _dct;

        public FarmSoilSamplingDefaultRepository(CRDataContext dataContext)
        {
            _dct = dataContext;
        }

        /// <summary>
        /// Delegates to the loading constructor; an unknown ID still gives a non-null object, empty
        /// but carrying that ID.
        /// </summary>
        public IFarmSoilSamplingDefault GetByID(Guid id)
        {
            if ((_dct == null) ||
                (_dct.UserDBInfo == null))
            {
                return null;
            }
            return new FarmSoilSamplingDefault(_dct.UserDBInfo, id);
        }

        /// <summary>
        /// The object has an empty ID until its first Save gives it one.
        /// </summary>
        public IFarmSoilSamplingDefault CreateNew()
        {
            if ((_dct == null) ||
                (_dct.UserDBInfo == null))
            {
                return null;
            }
            return new FarmSoilSamplingDefault(_dct.UserDBInfo);
        }

        public IFarmSoilSamplingDefault GetForFarm(Guid farmId)
        {
            if ((_dct == null) ||
                (_dct.UserDBInfo == null))
            {
                return null;
            }
            // Returned as is when nothing matches: empty, not in the database and with FarmID
            // still Guid.Empty, so the caller must set FarmID before saving.
            FarmSoilSamplingDefault retVal = new FarmSoilSamplingDefault(_dct.UserDBInfo);
            // Soft-deleted rows are left out; with several live rows for one farm the first
            // returned is used, and there is no ORDER BY.
            string query = @"SELECT * FROM farmsoilsamplingdefaults 
                       WHERE farmid=@farmid 
                       AND deleted=0";
            lock (typeof(DatabaseLocker)) // Ensure All Database Accesses lock on the same DatabaseLocked object
            {
                using (var connection = new SQLiteConnection(_dct.UserDBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var cmd = new SQLiteCommand(query, connection))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farmId.ToString());
                        using (DataTable dt = new DataTable())
                        {
                            using (var da = new SRSQLiteDataAdapter(cmd, null))
                            {
                                da.Fill(dt);
                                if (dt.Rows.Count > 0)
                                {
                                    // The bool result is ignored; a row that fails to load leaves
                                    // the object cleared.
                                    retVal.LoadFromDataRow(dt.Rows[0]);
                                }
                            }
                        }
                    }
                    connection.Close();
                }
            }

            return retVal;
        }
    }
}
