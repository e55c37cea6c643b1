/*
 * Maps one row of the fieldowners table to an object that can be loaded, saved and soft-deleted in
 * a local SQLite database. Load fills the properties from the row with a matching ID, and calls
 * Clear to reset everything when nothing is found. Save looks up the ID first and then calls
 * either UpdateSaved or InsertNew. Each database step opens its own connection while holding a
 * lock on the DatabaseLocker type object. Each successful write raises FieldOwner_Changed on
 * DBInfo.CREventSource when one is set. The parameterless Save and Delete record a revision before
 * writing; Save(Revision) and Delete(false) skip that step.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FieldOwner : BaseRow, IFieldOwner
    {

        /// <summary>
        /// Gives the base class the key of this row, which is FieldOwnerID.
        /// </summary>
        public override Guid RowID()
        {
            return this.FieldOwnerID;
        }

        /// <summary>
        /// Getting builds a new Field from DBInfo and FieldID on every access, so nothing is cached
        /// between reads. Setting null is ignored and leaves FieldID unchanged.
        /// </summary>
        public Field Field
        {
            get
            {
                return new Field(this.DBInfo, this.FieldID);
            }
            set
            {
                if (value != null)
                {
                    FieldID = value.FieldID;
                }
            }
        }


        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Guid.Empty means the row has no ID yet; SaveObject replaces it with a new Guid before
        /// writing.
        /// </summary>
        public Guid FieldOwnerID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;

        public string OwnerName { get; set; } = "";

        public double Percentage { get; set; }


        /// <summary>
        /// Creates an empty, unsaved object; init sets TableName and ObjectName before DBInfo is
        /// assigned.
        /// </summary>
        public FieldOwner(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row with the given ID straight away. If none matches, the object ends up
        /// cleared, with FieldOwnerID set back to Guid.Empty.
        /// </summary>
        public FieldOwner(DBInfo dbinfo, Guid FieldOwnerID)
        {
            init();
            DBInfo = dbinfo;

            Load(FieldOwnerID);
        }


        private void init()
        {
            TableName = "fieldowners";
            ObjectName = "fieldowner";
        }


        /// <summary>
        /// Re-reads the row for the current FieldOwnerID and discards unsaved changes; if the row
        /// is gone, the object is cleared.
        /// </summary>
        public bool Reload()
        {
            return Load(FieldOwnerID);
        }


        public bool Load(Guid FieldOwnerIDToLoad)
        {
            // The ID is assigned before the lookup, so a failed load holds it only until Clear
            // resets it to Guid.Empty.
            FieldOwnerID = FieldOwnerIDToLoad;
            bool result = false;

            // An empty ID skips the query entirely and falls through to Clear.
            if (FieldOwnerIDToLoad != Guid.Empty)
            {

                // The lock on the DatabaseLocker type serializes this read with other code that
                // locks the same type object.
                lock (typeof(DatabaseLocker))
                {
                    string sqlquery = "SELECT * FROM fieldowners WHERE fieldownerid=@fieldownerid";
                    using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sqlquery, conn))
                        {
                            cmd.Parameters.AddWithValue("@fieldownerid", FieldOwnerIDToLoad);

                            using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                var VarData = new System.Data.DataTable();
                                da.Fill(VarData);


                                // Only the first matching row is used.
                                if (VarData != null && VarData.Rows.Count > 0)
                                {
                                    System.Data.DataRow data = VarData.Rows[0];
                                    // These casts need the columns to come back as Guid, double
                                    // and long. Any other stored type throws InvalidCastException,
                                    // which Load does not catch.
                                    FieldID = (Guid)data["fieldid"];
                                    CompanyID = (Guid)data["companyid"];
                                    OwnerName = data["ownername"].ToString();
                                    Percentage = (double)data["percentage"];


                                    long deleted = (long)data["deleted"];
                                    // deleted is stored as an integer: 0 maps to false and any
                                    // other value, such as 1, maps to true.
                                    Deleted = deleted == 0 ? false : true;

                                    ExistsInDatabase = true;

                                    result = true;

                                }

                            }
                        }
                        conn.Close();

                    }

                }

            }

            if (!result)
            {
                //no data found, clear all local fieldowner data
                Clear();
            }

            return result;
        }



        /// <summary>
        /// Resets every property, including the ID and ExistsInDatabase. A cleared object that is
        /// saved therefore gets a fresh Guid in SaveObject and is inserted as a new row.
        /// </summary>
        private void Clear()
        {
            this.FieldOwnerID = Guid.Empty;
            this.FieldID = Guid.Empty;
            this.CompanyID = Guid.Empty;
            this.OwnerName = "";
            this.Percentage = 0;
            Deleted = false;
            ExistsInDatabase = false;
        }



        /// <summary>
        /// Passes false, so no local revision is created by this save.
        /// </summary>
        public bool Save(Revision revision)
        {

            return SaveObject(false);
        }


        /// <summary>
        /// Records a new revision through NewRevision before the write.
        /// </summary>
        public bool Save()
        {

            return SaveObject(true);
        }


        /// <summary>
        /// Chooses between UPDATE and INSERT by querying for the current ID first. Exceptions from
        /// the existence check are logged and rethrown. UpdateSaved and InsertNew catch their own
        /// exceptions and report failure as false.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {

            bool result = false;


            try
            {

                // A new object gets its Guid here, so after a successful insert FieldOwnerID holds
                // the generated key.
                if (this.FieldOwnerID == Guid.Empty)
                {
                    this.FieldOwnerID = Guid.NewGuid();
                }


                bool RecordExistsInDB = false;


                lock (typeof(DatabaseLocker))
                {
                    string sqlquery = "Select fieldownerid From fieldowners WHERE fieldownerid=@fieldownerid";

                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (var cmd = new SQLiteCommand(sqlquery, conn))
                        {
                            conn.Open();
                            cmd.Parameters.AddWithValue("@fieldownerid", this.FieldOwnerID);

                            using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                var VarData = new System.Data.DataTable();
                                da.Fill(VarData);


                                if (VarData != null && VarData.Rows.Count > 0)
                                {
                                    RecordExistsInDB = true;
                                }
                            }
                        }

                        conn.Close();
                    }
                }



                if (RecordExistsInDB == true)
                {

                    result = UpdateSaved(AddRevision);

                }
                else
                {

                    result = InsertNew(AddRevision);
                }

            }
            catch (Exception ex)
            {

                logger.Error("Field SaveObject Failed: " + ex.ToString());

                result = false;
                throw;
            }


            return result;
        }



        /// <summary>
        /// Writes every column except the key back to the row with this FieldOwnerID. Errors are
        /// logged and returned as false instead of thrown. ExistsInDatabase is set and the event
        /// raised only when the statement succeeds.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {

            bool result = false;


            try
            {

                // NewRevision runs before the database write, so a revision can exist even if the
                // UPDATE then fails.
                if (AddRevision == true)
                {

                    NewRevision();

                }



                //save to local database

                lock (typeof(DatabaseLocker))
                {
                    string sqlquery = "UPDATE fieldowners SET fieldid=@fieldid,percentage=@percentage,companyid=@companyid,ownername=@ownername,deleted=@deleted" +
                        "  WHERE fieldownerid=@fieldownerid;";


                    using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sqlquery, conn))
                        {
                            cmd.Parameters.AddWithValue("@fieldid", this.FieldID);
                            cmd.Parameters.AddWithValue("@companyid", this.CompanyID);
                            cmd.Parameters.AddWithValue("@ownername", this.OwnerName);
                            cmd.Parameters.AddWithValue("@percentage", this.Percentage);

                            // The column holds 1 for deleted and 0 otherwise, which matches how
                            // Load reads it.
                            long deleted = this.Deleted == true ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", deleted);


                            cmd.Parameters.AddWithValue("@fieldownerid", this.FieldOwnerID);

                            cmd.ExecuteNonQuery();

                        }
                        conn.Close();

                    }



                    ExistsInDatabase = true;


                    // The event is raised inside the lock with the Update verb and both the field
                    // and owner IDs.
                    if (DBInfo.CREventSource != null)
                    {
                        DBInfo.CREventSource.FieldOwner_Changed(this.FieldID, FieldOwnerID, CREventTypeVerb.Update);
                    }
                }


                result = true;

            }
            catch (Exception ex)
            {

                logger.Error("FieldOwner UpdateSaved Failed: " + ex.ToString());

                result = false;

            }

            return result;
        }


        /// <summary>
        /// Inserts the row with all six columns. Error handling matches UpdateSaved, and the event
        /// carries the Create verb.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool result = false;

            try
            {

                if (AddRevision == true)
                {

                    NewRevision();

                }

                //save to local database

                lock (typeof(DatabaseLocker))
                {
                    string sqlquery = "INSERT INTO fieldowners (fieldownerid,deleted,fieldid,companyid,ownername,percentage) VALUES " +
                        "(@fieldownerid,@deleted,@fieldid,@companyid,@ownername,@percentage);";

                    using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sqlquery, conn))
                        {
                            cmd.Parameters.AddWithValue("@fieldid", this.FieldID);
                            cmd.Parameters.AddWithValue("@companyid", this.CompanyID);
                            cmd.Parameters.AddWithValue("@ownername", this.OwnerName);
                            cmd.Parameters.AddWithValue("@percentage", this.Percentage);

                            long deleted = this.Deleted == true ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", deleted);


                            cmd.Parameters.AddWithValue("@fieldownerid", this.FieldOwnerID);

                            cmd.ExecuteNonQuery();

                        }
                        conn.Close();

                    }

                    ExistsInDatabase = true;


                    if (DBInfo.CREventSource != null)
                    {
                        DBInfo.CREventSource.FieldOwner_Changed(this.FieldID, FieldOwnerID, CREventTypeVerb.Create);
                    }
                }


                result = true;

            }
            catch (Exception ex)
            {

                logger.Error("FieldOwner InsertNew Failed:" + ex.ToString());

                result = false;

            }



            return result;
        }


        /// <summary>
        /// Soft-deletes the row and records a deleted revision first.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Marks the row deleted rather than removing it, then clears the object. The IDs are
        /// copied first because Clear sets them to Guid.Empty and the Destroy event still needs
        /// them.
        /// </summary>
        public bool Delete(bool AddRevision)
        {

            bool result = false;


            try
            {

                if (AddRevision == true)
                {

                    NewDeletedRevision();

                }

                Guid FieldIDSave = this.FieldID;
                Guid FieldOwnerIDSave = this.FieldOwnerID;


                lock (typeof(DatabaseLocker))
                {
                    // Only the deleted flag changes; the other columns keep their stored values.
                    string sqlquery = "Update fieldowners set deleted=1 WHERE fieldownerid=@fieldownerid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(sqlquery, conn))
                        {
                            conn.Open();
                            // FieldOwnerID is bound before Clear runs below, so the statement
                            // targets the right row.
                            cmd.Parameters.AddWithValue("@fieldownerid", FieldOwnerID);

                            cmd.ExecuteNonQuery();


                            Clear();


                        }
                        conn.Close();
                    }
                }

                // Set after Clear, which resets Deleted to false, so the object ends up empty but
                // flagged as deleted.
                this.Deleted = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FieldOwner_Changed(FieldIDSave, FieldOwnerIDSave, CREventTypeVerb.Destroy);
                }

                result = true;

            }
            catch (Exception ex)
            {

                logger.Error("Field Delete Failed: " + ex.ToString());

                result = false;
            }


            return result;
        }

    }
}
