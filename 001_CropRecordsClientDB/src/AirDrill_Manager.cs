/*
 * Adds a lookup from an air drill to its configurations. It reads the matching IDs from SQLite,
 * then loads each configuration as its own row object.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL.Reports;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    public static class AirDrill_Manager
    {
        /// <summary>
        /// This is an extension method; AirDrill.IAirDrillConfigs calls it and casts the result.
        /// </summary>
        public static List<AirDrillConfig> AirDrillConfigs(this AirDrill equipment)
        {
            List<AirDrillConfig> configs = new List<AirDrillConfig>();
            try
            {
                string selectQry = "SELECT * FROM airdrillconfigs WHERE ((airdrillid=@airdrillid) and (deleted=0));";
                
                // IDs are collected first and the connection is closed before any AirDrillConfig
                // is built, so no config is constructed while this connection is open.
                List<Guid> ids = new List<Guid>();

                using (SQLiteConnection conn = new(equipment.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new(selectQry, conn))
                    {

                        command.Parameters.AddWithValue("@airdrillid", equipment.AirDrillID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new(command, equipment.TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The ID is parsed from the column's string form; a value
                                        // that is not a valid GUID throws and ends up in the catch
                                        // below.
                                        Guid configID = new Guid(dr[("airdrillconfigid")].ToString());
                                        ids.Add(configID);
                                    }
                                }
                            }
                        }
                    }//EndUsing
                    conn.Close();
                }//EndUsing

                foreach (Guid id in ids)
                {
                    configs.Add(new AirDrillConfig(equipment.DBInfo, id));
                }
            }
            catch (Exception)
            {

            }

            // Any exception is swallowed, so the caller gets the configs gathered so far, or an
            // empty list, and never receives null.
            return configs;
        }
    }//EndClass
}
