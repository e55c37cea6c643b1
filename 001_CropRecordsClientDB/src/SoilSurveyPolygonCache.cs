/*
 * Keeps one soil survey polygon as JSON text under an integer id, and reads, writes or removes its
 * row in the soilsurveypolygoncaches table of a SQLite database. The typed polygon property
 * converts to and from that JSON on each access, so the text is the only copy of the polygon held.
 * Load fills the fields from a matching row or resets them. Save looks up the current id and then
 * either updates or inserts. Delete removes rows by id. ExistsInDatabase records whether the last
 * of these calls left a row behind.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class SoilSurveyPolygonCache : ISoilSurveyPolygonCache
    {
        public int PolyID { get; set; }
        public string PolygonJson { get; set; } = "";
        public bool ExistsInDatabase { get; set; }
        /// <summary>
        /// The getter deserializes PolygonJson on every read and returns null if that throws, so
        /// edits to the returned object are lost unless it is assigned back. The setter replaces
        /// PolygonJson with the serialized value.
        /// </summary>
        public SoilSurvey_Polygon_Obj_V1 SoilSurvey_Polygon_Obj_V1 
        { 
            get
            {
                SoilSurvey_Polygon_Obj_V1 polyObj = null;
                try
                {
                    polyObj = JsonConvert.DeserializeObject<SoilSurvey_Polygon_Obj_V1>(PolygonJson);
                }
                catch(Exception)
                {
                    polyObj = null; 
                }
                return polyObj;
            }
            set
            {
                PolygonJson = JsonConvert.SerializeObject(value);
            }
        }

        
        /// <summary>
        /// Holds the connection string for every query; both constructors set it and nothing checks
        /// it for null.
        /// </summary>
        DBInfo _dbinfo = null;

        public SoilSurveyPolygonCache(DBInfo dbinfo)
        {
            _dbinfo = dbinfo;
        }

        /// <summary>
        /// Loads at once, so ExistsInDatabase tells the caller whether a row with polyID was found.
        /// </summary>
        public SoilSurveyPolygonCache(DBInfo dbinfo, int polyID)
        {
            _dbinfo = dbinfo;
            Load(polyID);
        }

        /// <summary>
        /// Returns true only when a row matched. An id of 0 skips the query and counts as not
        /// found. On a miss, Clear also resets PolyID, so Load(42) with no row leaves PolyID at 0,
        /// and a following Save would use 0 unless the caller sets the id again.
        /// </summary>
        public bool Load(int polyID)
        {
            PolyID = polyID;
            ExistsInDatabase = false;
            bool Loaded = false;
            if (polyID != 0)
            {
                #region setup query
                string sqlQ = "SELECT * FROM soilsurveypolygoncaches WHERE polyid=@polyid";
                #endregion

                using (SQLiteConnection cn = new SQLiteConnection(_dbinfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlQ, cn))
                    {
                        #region Parameters

                        cmd.Parameters.AddWithValue("@polyid", polyID);
                        #endregion
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
                        {
                            var dt = new System.Data.DataTable();
                            da.Fill(dt);
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                ExistsInDatabase = true;
                                // Only the first matching row is read.
                                System.Data.DataRow row = dt.Rows[0];

                                // A database null in this column turns into an empty string
                                // through DBNull's ToString.
                                PolygonJson = row["polygonjson"].ToString();

                                #region END OF LOAD

                                Loaded = true;
                                ExistsInDatabase = true;
                                #endregion
                            }
                                    
                        }
                    }
                    cn.Close();
                } 

            }

            if (!Loaded)
            {
                Clear();
            }

            return Loaded;
        }

        /// <summary>
        /// Puts the object back in the state of a new, unsaved one.
        /// </summary>
        private void Clear()
        {
            PolyID = 0;
            PolygonJson = "";

            ExistsInDatabase = false;
        }

        /// <summary>
        /// Chooses between update and insert by first checking for a row with the current PolyID,
        /// including 0. UpdateSaved and InsertNew each open their own connection while this lookup
        /// connection is still open.
        /// </summary>
        public void Save()
        {
            bool ExistsAlready = false;

            string sqlQ = "SELECT polyid FROM soilsurveypolygoncaches WHERE polyid=@polyid";

            using (SQLiteConnection cn = new SQLiteConnection(_dbinfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sqlQ, cn))
                {
                    cn.Open();

                    #region Parameters

                    cmd.Parameters.AddWithValue("@polyid", PolyID);


                    #endregion

                    using (var sda = new SRSQLiteDataAdapter(cmd))
                    {
                        var dt = new System.Data.DataTable();
                        sda.Fill(dt);
                        if ((dt != null) && (dt.Rows.Count > 0))
                        {
                            ExistsAlready = true;
                        }

                        if (ExistsAlready)
                        {
                            UpdateSaved();
                        }
                        else
                        {
                            InsertNew();
                        }
                    }

                }
                cn.Close();
            }


        }
        /// <summary>
        /// Replaces only the JSON of the row whose polyid matches. Save calls this only after its
        /// lookup found such a row.
        /// </summary>
        private void UpdateSaved()
        {
            string sqlQ = "update soilsurveypolygoncaches SET polygonjson=@polygonjson " +
                " WHERE polyid=@polyid";

            using (SQLiteConnection cn = new SQLiteConnection(_dbinfo.ConnectionString))
            {
                cn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(sqlQ, cn))
                {
                    #region Parameters
                    cmd.Parameters.AddWithValue("@polyid", PolyID);
                    cmd.Parameters.AddWithValue("@polygonjson", PolygonJson);
                    
                    #endregion


                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
            ExistsInDatabase = true;
        }

        /// <summary>
        /// Adds a row with the current id and JSON. Save calls this only when its lookup found no
        /// row with that id.
        /// </summary>
        private void InsertNew()
        {
            string sqlQ = "insert into soilsurveypolygoncaches(polyid,polygonjson) VALUES(@polyid,@polygonjson)";

            using (SQLiteConnection cn = new SQLiteConnection(_dbinfo.ConnectionString))
            {
                cn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(sqlQ, cn))
                {
                    #region Parameters
                    cmd.Parameters.AddWithValue("@polyid", PolyID);
                    cmd.Parameters.AddWithValue("@polygonjson", PolygonJson);
                    #endregion


                    cmd.ExecuteNonQuery();
                }
                cn.Close();

            }

            ExistsInDatabase = true;
        }

        /// <summary>
        /// Removes every row with the current PolyID, then marks the object as absent whether or
        /// not a row matched.
        /// </summary>
        public void Delete()
        {
            string sqlQ = "DELETE FROM soilsurveypolygoncaches WHERE polyid=@polyid";

            using (SQLiteConnection cn = new SQLiteConnection(_dbinfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sqlQ, cn))
                {
                    cn.Open();

                    #region Parameters

                    cmd.Parameters.AddWithValue("@polyid", PolyID);
                    #endregion

                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
            ExistsInDatabase = false;
        }

    }
}
