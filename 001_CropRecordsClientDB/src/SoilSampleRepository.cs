/*
 * Reads soil samples from the current user's database, found through the CRDataContext passed in.
 * Single records come from SoilSample's own constructors. The two list queries run their SQL here
 * and map each row through SoilSample.LoadFromDataRow. When the context or its UserDBInfo is null,
 * GetByID and CreateNew return null and the list methods return an empty list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilSamples;

namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class SoilSampleRepository : ISoilSampleRepository
    {
        /// <summary>
        /// UserDBInfo is read from this context on every call, so a change to it is picked up by
        /// the next call.
        /// </summary>
        private CRDataContext aqc;

        public SoilSampleRepository(CRDataContext dataContext)
        {
            aqc = dataContext;
        }

        /// <summary>
        /// Returns a non-null record whenever a database is available, even for an unknown or
        /// Guid.Empty id. Such a record holds default values and the requested id, because Load
        /// clears rather than throwing.
        /// </summary>
        public ISoilSample GetByID(Guid id)
        {
            if (aqc == null) { return null; }
            if (aqc.UserDBInfo == null) { return null; }

            return new SoilSample(aqc.UserDBInfo, id);
        }

        /// <summary>
        /// The record's id stays Guid.Empty until its first Save assigns one.
        /// </summary>
        public ISoilSample CreateNew()
        {
            if (aqc == null) { return null; }
            if (aqc.UserDBInfo == null) { return null; }

            return new SoilSample(aqc.UserDBInfo);
        }

        /// <summary>
        /// Matches the exact tick value, so a sample taken one tick later is not returned, and
        /// soft-deleted rows are excluded. Every returned row shares the same sampleddateticks, so
        /// the ORDER BY does not fix their relative order.
        /// </summary>
        public List<ISoilSample> GetAllForFieldAtSampledDate(Guid fieldId, long sampledDateTicks)
        {
            if (aqc == null) { return new List<ISoilSample>(); }
            if (aqc.UserDBInfo == null) { return new List<ISoilSample>(); }

            List<ISoilSample> result = new List<ISoilSample>();

            string selectCmdText = @"SELECT * FROM soilsamples 
                           WHERE fieldid=@fieldid
                           AND sampleddateticks=@sampleddateticks
                           AND deleted=0 
                           ORDER BY sampleddateticks DESC";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(aqc.UserDBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(selectCmdText, conn))
                    {
                        cmd.Parameters.AddWithValue("@fieldid", fieldId.ToString());
                        cmd.Parameters.AddWithValue("@sampleddateticks", sampledDateTicks);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, null))
                            {
                                da.Fill(dt);
                                if (dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // Each row gets its own SoilSample bound to the same
                                        // DBInfo, so returned records can be saved or reloaded one
                                        // by one.
                                        SoilSample record = new SoilSample(aqc.UserDBInfo);
                                        record.LoadFromDataRow(dr);
                                        result.Add(record);
                                    }
                                }
                            }
                        }
                    }

                    // Runs while the lock is still held, before the using block disposes the
                    // connection.
                    conn.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns each non-deleted sample for one field work order soil test, newest sampled date
        /// first; an unknown id gives an empty list.
        /// </summary>
        public List<ISoilSample> GetAllForFieldWorkOrderSoilTestId(Guid fieldWorkOrderSoilTestId)
        {
            if (aqc == null) { return new List<ISoilSample>(); }
            if (aqc.UserDBInfo == null) { return new List<ISoilSample>(); }

            List<ISoilSample> result = new List<ISoilSample>();

            string selectCmdText = @"SELECT * FROM soilsamples 
                           WHERE fieldworkordersoiltestid=@fieldworkordersoiltestid
                           AND deleted=0 
                           ORDER BY sampleddateticks DESC";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(aqc.UserDBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(selectCmdText, conn))
                    {
                        cmd.Parameters.AddWithValue("@fieldworkordersoiltestid", fieldWorkOrderSoilTestId.ToString());

                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, null))
                            {
                                da.Fill(dt);
                                if (dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        SoilSample record = new SoilSample(aqc.UserDBInfo);
                                        record.LoadFromDataRow(dr);
                                        result.Add(record);
                                    }
                                }
                            }
                        }
                    }

                    conn.Close();
                }
            }

            return result;
        }
    }
}
