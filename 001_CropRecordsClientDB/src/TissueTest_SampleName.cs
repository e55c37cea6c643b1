/*
 * Stores tissue test sample names in the local SQLite table tissuetestsamplenames, alongside two
 * plain holder classes for name/field-area pairs and search results. TissueTestSampleName opens a
 * fresh connection for each operation. SaveObject checks whether the row's ID exists and routes to
 * UpdateSaved or InsertNew; Load fills the object from one row or clears it; Delete marks the row
 * deleted without removing it. Save() records a new revision first, while Save(Revision) writes
 * without one, as the received-revision path uses it. Each write raises a change event when
 * DBInfo.CREventSource is set, and the database methods log any exception and return false.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Data.SQLite;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Plain pair of a sample name and its field area, with their IDs; all values start as
    /// Guid.Empty or an empty string.
    /// </summary>
    public class TissueTestSampleNameAndFieldArea_Stub
    {
        private Guid _TissueTestSampleID = Guid.Empty;
        private string _TissueTestSampleName = "";
        private Guid _TissueTestFieldAreaID = Guid.Empty;
        private string _TissueTestFieldArea = "";
        
        public Guid TissueTestSampleNameID
        {
            get { return _TissueTestSampleID; }
            set { _TissueTestSampleID = value; }
        }

        public string TissueTestSampleName
        {
            get { return _TissueTestSampleName; }
            set { _TissueTestSampleName = value; }
        }

        public Guid TissueTestFieldAreaID
        {
            get { return _TissueTestFieldAreaID; }
            set { _TissueTestFieldAreaID = value; }
        }

        public string TissueTestFieldArea
        {
            get { return _TissueTestFieldArea; }
            set { _TissueTestFieldArea = value; }
        }

    }

    /// <summary>
    /// Row for sample-name search results. The constructor sets every string to empty and every ID
    /// to Guid.Empty so none starts null, and it leaves the row unselected.
    /// </summary>
    public class TissueTestSampleNameSearchResult
    {
        public string TissueTestSampleName { get; set; }
        public Guid TissueTestSampleNameID{ get; set; }
        public string TissueTestFieldArea { get; set; }
        public string FieldName { get; set; }
        public Guid FieldID { get; set; }
        public string FarmName { get; set; }

        public bool TissueTestSampleSelected { get; set; }

        public TissueTestSampleNameSearchResult()
        {
            TissueTestSampleName = "";
            TissueTestSampleNameID = Guid.Empty;
            TissueTestFieldArea = "";
            FieldName = "";
            FieldID = Guid.Empty;
            FarmName = "";
            TissueTestSampleSelected = false;
        }
    }

    public class TissueTestSampleName : BaseRow, ITissueTestSampleName
    {
        /// <summary>
        /// Returns the sample name ID as the row's key, so the key is Guid.Empty until the first
        /// save or a successful load.
        /// </summary>
        public override Guid RowID()
        {
            return TissueTestSampleNameID;
        }

        public Guid TissueTestSampleNameID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid TissueTestFieldAreaID { get; set; } = Guid.Empty;
        public string SampleName { get; set; } = "";
        /// <summary>
        /// Defaults to the current UTC tick count, so a row created later gets a larger value.
        /// Clear resets it the same way.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        public bool Obsolete { get; set; } = false;


        /// <summary>
        /// Creates an empty, unsaved object. init must run so that TableName and ObjectName are
        /// set.
        /// </summary>
        public TissueTestSampleName(DBInfo dbinfo)
        {
            this.init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row straight away. If the ID is empty or not found, Load clears the object, so
        /// TissueTestSampleNameID ends as Guid.Empty.
        /// </summary>
        public TissueTestSampleName(DBInfo dbinfo, Guid TissueTestSampleNameID)
        {
            this.init();
            this.DBInfo = dbinfo;
            this.Load(TissueTestSampleNameID);
        }

        private void init()
        {
            this.TableName = "tissuetestsamplenames";
            // This is the same string as the sync object name on the tissue test sample name
            // factory.
            this.ObjectName = "tissuetestsamplename";
        }
        /// <summary>
        /// Writes the object and records a new revision before the SQL runs.
        /// </summary>
        public bool Save()
        {
            return this.SaveObject(true);
        }
        /// <summary>
        /// Writes without creating a revision, as the received-revision path does after building
        /// its own revision record.
        /// </summary>
        public bool Save(Revision rev)
        {
            return this.SaveObject(false);
        }

        public bool SaveObject(bool AddRevision)
        {
            bool b = false;
            try
            {
                // A new object gets its ID here. So the first save of an object with Guid.Empty
                // inserts a row under a fresh Guid and keeps that ID on the object.
                if (this.TissueTestSampleNameID == Guid.Empty)
                {
                    this.TissueTestSampleNameID = Guid.NewGuid();
                }

                //0. Determine if row exists
                bool Exists = false;

                // Existence is checked on its own connection, which is closed before the update or
                // insert opens another.
                string sql = "SELECT tissuetestsamplenameid FROM tissuetestsamplenames WHERE tissuetestsamplenameid=@tissuetestsamplenameid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand sqlcomm = new SQLiteCommand(sql, conn))
                    {
                        sqlcomm.Parameters.AddWithValue("@tissuetestsamplenameid", this.TissueTestSampleNameID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(sqlcomm, TimingLogger))
                            {
                                da.Fill(dt);

                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        Exists = true;
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                // An existing ID is updated in place; otherwise a new row is inserted. Saving the
                // same object twice therefore inserts on the first call and updates on the second.
                if (Exists)
                {
                    b = this.UpdateSaved(AddRevision);
                }
                else
                {
                    b = this.InsertNew(AddRevision);
                }



            }
            catch (Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e.ToString());
                b = false;
            }
            return b;
        }

        public bool Load(Guid TissueTestSampleNameIDToLoad)
        {
            bool result = false;
            try
            {
                // An empty ID skips the query; result stays false and the object is cleared below.
                if ((TissueTestSampleNameIDToLoad != Guid.Empty))
                {
                    string sql = "SELECT * FROM tissuetestsamplenames WHERE tissuetestsamplenameid=@tissuetestsamplenameid";
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand sqlcomm = new SQLiteCommand(sql, conn))
                        {
                            sqlcomm.Parameters.AddWithValue("@tissuetestsamplenameid", TissueTestSampleNameIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(sqlcomm, TimingLogger))
                                {
                                    da.Fill(dt);

                                    if (dt != null)
                                    {
                                        if (dt.Rows.Count > 0)
                                        {
                                            var row = dt.Rows[0];
                                            this.TissueTestSampleNameID = TissueTestSampleNameIDToLoad;
                                            // The casts expect fieldid and tissuetestfieldareaid
                                            // as Guid, and sortorder, deleted and obsolete as
                                            // 64-bit integers. A different stored type throws,
                                            // which is logged and returns false without calling
                                            // Clear, leaving any fields already set.
                                            this.FieldID = (Guid)row["fieldid"];
                                            this.TissueTestFieldAreaID = (Guid)row["tissuetestfieldareaid"];
                                            this.SampleName = row["samplename"].ToString();

                                            this.SortOrder = (long)row["sortorder"];

                                            long lngDeleted = (long)row["deleted"];
                                            // Any nonzero value counts as true: 1 or 2 gives
                                            // Deleted true, and 0 gives false.
                                            this.Deleted = (lngDeleted == 0) ? false : true;
                                            long lngObsolete = (long)row["obsolete"];
                                            this.Obsolete = (lngObsolete == 0) ? false : true;


                                            result = true;
                                            // Only a successful read marks the object as present
                                            // in the database.
                                            this.ExistsInDatabase = true;
                                        }
                                    }

                                }

                            }
                        }
                        conn.Close();
                    }
                }


                // This is also reached when no row has the ID. Callers can therefore check the
                // return value, or whether TissueTestSampleNameID is Guid.Empty, to see whether
                // anything loaded.
                if (!result)
                {
                    Clear();
                }

            }
            catch (Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e.ToString());
                result = false;
            }

            return result;
        }


        private bool UpdateSaved(bool AddRevision)
        {
            bool result = false;
            try
            {
                // The revision is created before the SQL runs, so it happens even if the update
                // then throws.
                if (AddRevision)
                {
                    this.NewRevision();
                }

                // Every column except the ID is overwritten, so the in-memory values replace
                // whatever the row held.
                string sql = "UPDATE tissuetestsamplenames SET samplename=@samplename," +
                                                                "fieldid=@fieldid," +
                                                                "tissuetestfieldareaid=@tissuetestfieldareaid," +
                                                                "sortorder=@sortorder," +
                                                                "deleted=@deleted," +
                                                                "obsolete=@obsolete " +
                                                                " WHERE tissuetestsamplenameid=@tissuetestsamplenameid;";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {

                    conn.Open();

                    using (SQLiteCommand sqlcomm = new SQLiteCommand(sql, conn))
                    {
                        sqlcomm.Parameters.AddWithValue("@samplename", this.SampleName);
                        sqlcomm.Parameters.AddWithValue("@fieldid", this.FieldID);
                        sqlcomm.Parameters.AddWithValue("@tissuetestfieldareaid", this.TissueTestFieldAreaID);
                        sqlcomm.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        sqlcomm.Parameters.AddWithValue("@tissuetestsamplenameid", this.TissueTestSampleNameID);
                        // Booleans are written as 0 or 1, the same encoding Load reads back.
                        long lngDeleted = (this.Deleted == false) ? 0 : 1;
                        sqlcomm.Parameters.AddWithValue("@deleted", lngDeleted);
                        long lngObsolete = (this.Obsolete == false) ? 0 : 1;
                        sqlcomm.Parameters.AddWithValue("@obsolete", lngObsolete);
                        sqlcomm.ExecuteNonQuery();
                    }


                    conn.Close();
                }




                this.ExistsInDatabase = true;
                // The event carries the sample name ID, its field ID and the Update verb. No event
                // is raised when the event source is null.
                if (this.DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.TissueTestSampleName_Changed(this.TissueTestSampleNameID, FieldID, CREventTypeVerb.Update);
                }
                result = true;
            }
            catch (Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e.ToString());
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Follows the same steps as UpdateSaved, but with an INSERT and a Create event.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool result = false;
            try
            {
                if (AddRevision)
                {
                    this.NewRevision();
                }

                string sql = "INSERT INTO tissuetestsamplenames (tissuetestsamplenameid,samplename,fieldid,tissuetestfieldareaid," +
                                                "deleted,obsolete,sortorder" +
                             ") VALUES (" +
                                                "@tissuetestsamplenameid,@samplename,@fieldid,@tissuetestfieldareaid," +
                                                "@deleted,@obsolete,@sortorder);";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand sqlcomm = new SQLiteCommand(sql, conn))
                    {                        
                        sqlcomm.Parameters.AddWithValue("@tissuetestsamplenameid", this.TissueTestSampleNameID);
                        sqlcomm.Parameters.AddWithValue("@fieldid", this.FieldID);
                        sqlcomm.Parameters.AddWithValue("@tissuetestfieldareaid", this.TissueTestFieldAreaID);

                        long lngDeleted = (this.Deleted == false) ? 0 : 1;
                        sqlcomm.Parameters.AddWithValue("@deleted", lngDeleted);
                        sqlcomm.Parameters.AddWithValue("@samplename", this.SampleName);
                        long lngObsolete = (this.Obsolete == false) ? 0 : 1;
                        sqlcomm.Parameters.AddWithValue("@obsolete", lngObsolete);
                        sqlcomm.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        sqlcomm.ExecuteNonQuery();
                    }


                    conn.Close();
                }

                // Set only after the insert succeeds; an exception skips both this flag and the
                // event.
                this.ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.TissueTestSampleName_Changed(this.TissueTestSampleNameID, this.FieldID, CREventTypeVerb.Create);
                }

                return true;
            }
            catch (Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e.ToString());
                result = false;
            }
            return result;
        }


        /// <summary>
        /// Resets the object to the values of a new instance, with a fresh SortOrder. Deleted is
        /// left unchanged, which is why Delete sets it after calling Clear.
        /// </summary>
        private void Clear()
        {
            this.TissueTestSampleNameID = Guid.Empty;
            this.FieldID = Guid.Empty;
            this.TissueTestFieldAreaID = Guid.Empty;
            this.SampleName = "";
            this.SortOrder = DateTime.UtcNow.Ticks;


            this.ExistsInDatabase = false;
            this.Obsolete = false;
        }

        public bool Delete()
        {
            // Soft-deletes the row and records a deleted revision.
            return this.Delete(true);

        }

        /// <summary>
        /// Marks the row with deleted=1 instead of removing it, so the row can still be loaded and
        /// its Deleted flag then reads true.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool result = false;
            try
            {
                if (AddRevision)
                {
                    this.NewDeletedRevision();
                }

                // These are copied before Clear wipes them, so the Destroy event still receives
                // the deleted row's ID and field ID.
                Guid thisID = this.TissueTestSampleNameID;
                Guid thisFieldID = this.FieldID;
                string sql = "Update tissuetestsamplenames set deleted=1 WHERE tissuetestsamplenameid=@tissuetestsamplenameid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand sqlcomm = new SQLiteCommand(sql, conn))
                    {
                        sqlcomm.Parameters.AddWithValue("@tissuetestsamplenameid", this.TissueTestSampleNameID);
                        sqlcomm.ExecuteNonQuery();
                    }


                    conn.Close();
                }

                // After this the object has ID Guid.Empty. Saving it again would insert a new row
                // under a new Guid rather than restore the old one.
                this.Clear();
                this.Deleted = true;
                if (this.DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.TissueTestSampleName_Changed(thisID, thisFieldID, CREventTypeVerb.Destroy);
                }
                result = true;
             }
            catch (Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e.ToString());
                result = false;
            }
            return result;

        }

    }
}
