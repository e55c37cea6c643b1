/*
 * Provides static queries that turn stored rows into loaded objects. Each method first collects
 * matching IDs over one connection and closes it. It then builds one object per ID, and each
 * constructor call opens its own connection to load its row. Any exception is caught, and the list
 * gathered so far is returned, which may be empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class FertilizingUnitTemplateFertilizerMeter_Manager
    {
        /// <summary>
        /// Soft-deleted rows are always excluded, and obsolete rows are excluded only when
        /// includeObsolete is false. For example, a row with deleted=0 and obsolete=1 appears only
        /// when includeObsolete is true.
        /// </summary>
        public static List<FertilizingUnitTemplateFertilizerMeter> FertilizingUnitTemplateFertilizerMeters(DBInfo dbinfo, bool includeObsolete)
        {
            List<FertilizingUnitTemplateFertilizerMeter> list = new List<FertilizingUnitTemplateFertilizerMeter>();
            List<Guid> guidlist = new List<Guid>();
            try
            {
                string sql = "";
                if (!includeObsolete)
                {
                    sql = "SELECT * FROM fertilizingunittemplatefertilizermeters WHERE (deleted = 0) and obsolete=0";
                }
                else
                {
                    sql = "SELECT * FROM fertilizingunittemplatefertilizermeters WHERE (deleted = 0)";
                }
                using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, null))
                            {
                                da.Fill(dt);
                                
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The ID is read as text and parsed, so this works whether
                                        // the adapter returns the column as a Guid or a string.
                                        Guid fertilizingunittemplatefertilizermeterid = new Guid(dr["fertilizingunittemplatefertilizermeterid"].ToString());
                                        guidlist.Add(fertilizingunittemplatefertilizermeterid);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
                // The objects are built only after the query connection is closed; each
                // constructor runs its own Load under the database lock.
                foreach (Guid eid in guidlist)
                {
                    list.Add(new FertilizingUnitTemplateFertilizerMeter(dbinfo, eid));
                }

            }
            catch (Exception)
            {
            }
            return list;
        }
        /// <summary>
        /// Extension method that looks up the fertilizer meter this link points at. It returns one
        /// FertilizerMeter per matching row that is not deleted, and an empty list when the meter
        /// is missing or deleted.
        /// </summary>
        public static List<FertilizerMeter> FertilizingUnitTemplateUniqFertilizerMeters(this FertilizingUnitTemplateFertilizerMeter equipment)
        {
            List<FertilizerMeter> list = new List<FertilizerMeter>();
            List<Guid> guidlist = new List<Guid>();
            try
            {
                string sql = "SELECT * FROM fertilizermeters WHERE ((fertilizermeterid=@fertilizermeterid) and (deleted=0));";
                using (SQLiteConnection conn = new SQLiteConnection(equipment.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@fertilizermeterid", equipment.FertilizerMeterID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, null))
                            {
                                da.Fill(dt);
                                
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        Guid id = new Guid(dr["fertilizermeterid"].ToString());
                                        guidlist.Add(id);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
                foreach (Guid eid in guidlist)
                {
                    list.Add(new FertilizerMeter(equipment.DBInfo, eid));
                }

            }
            catch (Exception)
            {
            }
            return list;
        }
    }
}
