/*
 * Represents one row of the swatmapreportfields table, which links a swat map report to a swat map
 * by their IDs. It follows the same lifecycle as the report row: load by ID, then save by checking
 * existence and updating or inserting. Saving can optionally make a revision first, and each write
 * is announced through the DBInfo event source when one is set. Deletion is soft, setting a flag
 * rather than removing the row. Each database step opens its own SQLite connection under a lock on
 * the DatabaseLocker type.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsPCL.Models;


namespace CropRecordsClientDB
{
    public class SwatMapReportField : BaseRow, ISwatMapReportField
    {
        #region Properties
        public override Guid RowID()
        {
            return SwatMapReportFieldID;
        }
        /// <summary>
        /// Each get builds a new SwatMap from SwatMapID. Assigning null is ignored and keeps the
        /// current ID.
        /// </summary>
        public ISwatMap ISwatMap
        {
            get
            {
                return new SwatMap(DBInfo, SwatMapID);
            }
            set
            {
                if (value != null)
                {
                    SwatMapID = value.SwatMapID;
                }
            }
        }

        /// <summary>
        /// Identifies this link row. Guid.Empty means it has not been saved yet or was not found on
        /// load.
        /// </summary>
        public Guid SwatMapReportFieldID { get; set; } = Guid.Empty;

        /// <summary>
        /// The parent report and the linked map are written as given and are not checked against
        /// their own tables here.
        /// </summary>
        public Guid SwatMapReportID { get; set; } = Guid.Empty;

        public Guid SwatMapID { get; set; } = Guid.Empty;
        #endregion
        #region Constructors & Inits & Loaders

        public SwatMapReportField(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Load fills the fields from the row. With an empty ID or no matching row the object is
        /// cleared, leaving SwatMapReportFieldID empty.
        /// </summary>
        public SwatMapReportField(DBInfo dbinfo, Guid swatmapreportfieldID)
        {
            init();
            DBInfo = dbinfo;
            Load(swatmapreportfieldID);
        }

        private void init()
        {
            TableName = "swatmapreportfields";
            ObjectName = "swatmapreportfield";
        }

        /// <summary>
        /// Returns true only when a row was found. swatmapreportid and swatmapid are cast straight
        /// to Guid, and deleted to a 64-bit integer where any nonzero value means deleted.
        /// </summary>
        private bool Load(Guid swatmapreportfieldID)
        {
            bool retval = false;
            if (swatmapreportfieldID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sqlcmd = "SELECT * FROM swatmapreportfields WHERE swatmapreportfieldid=@swatmapreportfieldid";
                    using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        dbcon.Open();
                        using (SQLiteCommand dbcmd = new SQLiteCommand(sqlcmd, dbcon))
                        {
                            dbcmd.Parameters.AddWithValue("@swatmapreportfieldid", swatmapreportfieldID);
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(dbcmd, TimingLogger))
                            {
                                DataTable dataTable = new DataTable();
                                dataAdapter.Fill(dataTable);
                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    var row = dataTable.Rows[0];
                                    SwatMapReportFieldID = swatmapreportfieldID;
                                    SwatMapReportID = (Guid)row["swatmapreportid"];
                                    SwatMapID = (Guid)row["swatmapid"];
                                    long l = (long)row["deleted"];
                                    Deleted = (l != 0);
                                    retval = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        dbcon.Close();
                    }
                }
            }
            if (!retval)
            {
                ClearObject();
            }
            return retval;
        }

        /// <summary>
        /// Restores the defaults of a fresh object. It is called when a load finds nothing and
        /// during Delete.
        /// </summary>
        private void ClearObject()
        {
            SwatMapReportFieldID = Guid.Empty;
            SwatMapReportID = Guid.Empty;
            SwatMapID = Guid.Empty;
            ExistsInDatabase = false;
            Deleted = false;
        }
        #endregion
        #region Saving/New Revision
        /// <summary>
        /// Save makes a new revision before writing. Save(Revision) passes false and does no
        /// revision step.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        public void Save(Revision rev)
        {
            SaveObject(false);
        }
        /// <summary>
        /// An empty ID is first replaced with a new Guid, so a fresh object is inserted on its
        /// first save and updated on later ones. The existence check reads only the ID column.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (SwatMapReportFieldID == Guid.Empty)
            {
                SwatMapReportFieldID = Guid.NewGuid();
            }
            bool recExists = false;
            lock (typeof(DatabaseLocker))
            {
                string sqlcmd = "Select swatmapreportfieldid From swatmapreportfields WHERE swatmapreportfieldid = @swatmapreportfieldid";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand dbcmd = new SQLiteCommand(sqlcmd, dbcon))
                    {
                        dbcon.Open();
                        dbcmd.Parameters.AddWithValue("@swatmapreportfieldid", SwatMapReportFieldID);
                        using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(dbcmd, TimingLogger))
                        {
                            DataTable dataTable = new DataTable();
                            dataAdapter.Fill(dataTable);
                            if ((dataTable != null) && (dataTable.Rows.Count > 0))
                            {
                                recExists = true;
                            }
                        }
                        dbcon.Close();
                    }
                }
            }
            if (recExists == true)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }
        /// <summary>
        /// With AddRevision, the revision step runs before the UPDATE.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                // a swatmapreportfield has changed data, make new revision
                NewRevision();

            }
            lock (typeof(DatabaseLocker))
            {
                string sqlcmd = @"UPDATE swatmapreportfields SET swatmapreportid=@swatmapreportid,swatmapid=@swatmapid,deleted=@deleted "
                          + @" WHERE swatmapreportfieldid=@swatmapreportfieldid;";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand dbcmd = new SQLiteCommand(sqlcmd, dbcon))
                    {
                        dbcmd.Parameters.AddWithValue("@swatmapreportid", SwatMapReportID);
                        dbcmd.Parameters.AddWithValue("@swatmapid", SwatMapID);
                        dbcmd.Parameters.AddWithValue("@swatmapreportfieldid", SwatMapReportFieldID);
                        // Deleted goes in as 1 or 0 to match the nonzero test in Load.
                        long l = (Deleted == true) ? 1 : 0;
                        dbcmd.Parameters.AddWithValue("@deleted", l);
                        dbcmd.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                // The event carries the link's own ID plus the report and map IDs it joins, with
                // the Update verb.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.SwatMapReportField_Changed(SwatMapReportFieldID, SwatMapReportID, SwatMapID, CREventTypeVerb.Update);
                }
                ExistsInDatabase = true;
            }
        }
        /// <summary>
        /// Inserts the same three IDs and the flag. The event uses the Create verb.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                // a swatmapreportfield was inserted, make new revision
                NewRevision();

            }
            lock (typeof(DatabaseLocker))
            {
                string sqlcmd = @"INSERT INTO swatmapreportfields (swatmapreportfieldid,swatmapreportid,swatmapid,deleted)"
                              + @" VALUES (@swatmapreportfieldid,@swatmapreportid,@swatmapid,@deleted);";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand dbcmd = new SQLiteCommand(sqlcmd, dbcon))
                    {
                        dbcmd.Parameters.AddWithValue("@swatmapreportid", SwatMapReportID);
                        dbcmd.Parameters.AddWithValue("@swatmapid", SwatMapID);
                        dbcmd.Parameters.AddWithValue("@swatmapreportfieldid", SwatMapReportFieldID);
                        long l = (Deleted == true) ? 1 : 0;
                        dbcmd.Parameters.AddWithValue("@deleted", l);
                        dbcmd.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.SwatMapReportField_Changed(SwatMapReportFieldID, SwatMapReportID, SwatMapID, CREventTypeVerb.Create);
                }
                ExistsInDatabase = true;
            }
        }

        #endregion
        #region Deleting

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// The IDs are copied before the write because ClearObject wipes them, and the Destroy
        /// event must report the link's previous values. Delete(false) skips the deleted revision.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                //delete will create a new revision
                NewDeletedRevision();
            }
            //save objects for event later since they'll be cleared
            Guid eSwatMapReportFieldID = this.SwatMapReportFieldID;
            Guid eSwatMapReportID = this.SwatMapReportID;
            Guid eSwatMapID = this.SwatMapID;
            lock (typeof(DatabaseLocker))
            {
                //Soft Delete only
                string sqlcmd = @"Update swatmapreportfields set deleted = 1 WHERE swatmapreportfieldid=@swatmapreportfieldid";
                // Only the deleted flag is set, and the row remains in the table for later loads.
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand dbcmd = new SQLiteCommand(sqlcmd, dbcon))
                    {
                        dbcon.Open();
                        dbcmd.Parameters.AddWithValue("@swatmapreportfieldid", SwatMapReportFieldID);
                        dbcmd.ExecuteNonQuery();
                        // Cleared inside the using block after the UPDATE has run. If the command
                        // throws, the object keeps its values.
                        ClearObject();
                    }
                    dbcon.Close();
                }
            }

            //let SR know that the swatmapreportfield is destroyed
            if (DBInfo.CREventSource != null)
            {
                //send destroy event with prev values please
                DBInfo.CREventSource.SwatMapReportField_Changed(eSwatMapReportFieldID, eSwatMapReportID, eSwatMapID, CREventTypeVerb.Destroy);
            }
            // Set after ClearObject, which reset it to false, so the object ends with empty IDs
            // and Deleted = true.
            Deleted = true;
        }

        
        #endregion
    }
}
