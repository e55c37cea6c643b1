/*
 * Adds a CropDisease extension that lists the severities defined for that disease. It reads the
 * IDs of non-deleted cropdiseaseseverities rows for the disease in sortorder and closes the
 * connection. Only then does it build one CropDiseaseSeverity per ID from the same DBInfo, so the
 * result keeps the sortorder sequence.
 */
namespace CropRecordsClientDB
{
    using System;
    using System.Data;
    using System.Data.SQLite;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL;
    using CropRecordsPCL.Helper;
    using System.Net.NetworkInformation;
    using CropRecordsPCL.Models;
    using CropRecordsPCL.Sync;
    using CropRecordsClientDB;

    public static class CropDisease_Manager
    {
        /// <summary>
        /// Returns an empty list when the disease has no non-deleted severities. The query uses the
        /// disease's own connection string and timing logger.
        /// </summary>
        public static List<CropDiseaseSeverity> CropDiseaseSeverities(this CropDisease cropDisease)
        {
            List<CropDiseaseSeverity> list = new List<CropDiseaseSeverity>();
            List<Guid> severityIDs = new List<Guid>();
            string cmdText = "SELECT * FROM cropdiseaseseverities WHERE cropdiseaseid=@cropdiseaseid and (deleted=0) ORDER BY sortorder";
            using (SQLiteConnection sQLiteConnection = new SQLiteConnection(cropDisease.DBInfo.ConnectionString))
            {
                sQLiteConnection.Open();
                using (SQLiteCommand sQLiteCommand = new SQLiteCommand(cmdText, sQLiteConnection))
                {
                    sQLiteCommand.Parameters.AddWithValue("@cropdiseaseid", cropDisease.CropDiseaseID);
                    using (DataTable dataTable = new DataTable())
                    {
                        using (SRSQLiteDataAdapter sRSQLiteDataAdapter = new SRSQLiteDataAdapter(sQLiteCommand, cropDisease.TimingLogger))
                        {
                            sRSQLiteDataAdapter.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                foreach (DataRow row in dataTable.Rows)
                                {
                                    Guid item = (Guid)row["cropdiseaseseverityid"];
                                    severityIDs.Add(item);
                                }
                            }
                        }
                    }
                }
                sQLiteConnection.Close();
            }
            // The objects are created after the using block has closed the query's connection, so
            // that connection is no longer open while each severity is built.
            foreach (Guid severityID in severityIDs)
            {
                list.Add(new CropDiseaseSeverity(cropDisease.DBInfo, severityID));
            }
            return list;
        }
    }
}
