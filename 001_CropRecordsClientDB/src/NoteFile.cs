/*
 * Represents one row of the notefiles table, which links a note to a stored file reference and a
 * GPS location, and persists that row through SQLite. Load fills the fields by id and clears them
 * when no row matches. Save probes for the id and routes to UpdateSaved or InsertNew, while Delete
 * only sets the deleted flag. Save() and Delete() first call NewRevision or NewDeletedRevision;
 * Save(Revision) and Delete(false) skip that step. Each successful write raises NoteFile_Changed
 * on DBInfo.CREventSource when one is set, and every SQL step opens its own connection from
 * DBInfo.ConnectionString.
 */
using System;
using System.Data;
using System.IO;

using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <remarks>The only reason this class exstis is for for the virtual dtatype NoteFile
    /// Its used then the Note has  multip Notefile more more better example the Note Type Pests has 3 ptos besate
    /// and may also have a Audio clip and 2 Drawings for example</remarks>
    public class NoteFile : BaseRow, INoteFile, INoteFileProperties
    {

        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Supplies the note-file id as this row's key for the base class.
        /// </summary>
        public override Guid RowID()
        {
            return NoteFileID;
        }

        public Guid NoteFileID { get; set; } = Guid.Empty;

        public Guid NoteID { get; set; } = Guid.Empty;
        /// <summary>
        /// Reference to a row in the FileReference
        /// Agregate Type  Do NOT Make FileReference Child of any object
        /// </summary>
        public Guid FileReferenceID { get; set; } = Guid.Empty;
        /// <summary>
        /// Each get builds a new FileReference from the stored id. Set copies only the id, does not
        /// save, and throws on a null value.
        /// </summary>
        public FileReference FileReference
        {
            get
            {
                return new FileReference(this.DBInfo, this.FileReferenceID);
            }
            set
            {
                this.FileReferenceID = value.FileReferenceID;
            }
        }
        

        public Guid GPSLocationID { get; set; } = Guid.Empty;

        /// <summary>
        /// Same pattern as FileReference: a fresh GPSLocation on each get, and set keeps only its
        /// id.
        /// </summary>
        public GPSLocation GPSLocation
        {
            get
            {
                return new GPSLocation(this.DBInfo, this.GPSLocationID);
            }
            set
            {
                this.GPSLocationID = value.GPSLocationID;
            }
        }

        /// <summary>
        /// Builds an unsaved note file with an empty id; the first Save assigns it a new Guid.
        /// </summary>
        public NoteFile(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// DBInfo must be set before Load, because Load reads its connection string.
        /// </summary>
        public NoteFile(DBInfo dbinfo, Guid NoteFileID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(NoteFileID);
        }

        /// <summary>
        /// Names the table and the object kind for the base class.
        /// </summary>
        private void init()
        {
            TableName = "notefiles";
            ObjectName = "notefile";
        }

        /// <summary>
        /// this function loads the NoteFile using a specifik NotefileID
        /// </summary>
        /// <param name="NoteFileIDToLoad">The Notefile ID to find and load</param>
        /// <returns></returns>
        public bool Load(Guid NoteFileIDToLoad)
        {
            // Assigned before the lookup. Clear resets it to Guid.Empty when no row matches, so a
            // missing id leaves an empty object with ExistsInDatabase false.
            NoteFileID = NoteFileIDToLoad;

            bool success = false;
            try
            {
                // An empty id skips the query and falls through to Clear.
                if (NoteFileIDToLoad != Guid.Empty)
                {
                    string CommandText = "SELECT * FROM notefiles WHERE notefileid=@notefileid";
                    using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();

                        using (var comm = new System.Data.SQLite.SQLiteCommand(CommandText, conn))
                        {
                            comm.Parameters.AddWithValue("@notefileid", NoteFileIDToLoad);


                            using (DataTable dt = new DataTable())
                            {
                                using (var da = new System.Data.SQLite.SQLiteDataAdapter(comm))
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow row = dt.Rows[0];
                                        // Columns are cast directly. A column holding another type
                                        // throws; the exception is logged and false is returned
                                        // without calling Clear.
                                        NoteID = (Guid)row["noteid"];
                                        FileReferenceID = (Guid)row["filereferenceid"];
                                        GPSLocationID = (Guid)row["gpslocationid"];
                                        long n = (long)row["deleted"];
                                        // Any nonzero deleted value counts as deleted.
                                        Deleted = (n == 0 ? false : true);
                                        success = true;
                                        ExistsInDatabase = true;
                                    }
                                }

                            }
                        }
                        conn.Close();
                    }
                }
                if (!success)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
            }

            return success;
        }

        /// <summary>
        /// Restores the state of a new object, including an empty id.
        /// </summary>
        private void Clear()
        {
            NoteFileID = Guid.Empty;
            NoteID = Guid.Empty;
            FileReferenceID = Guid.Empty;
            GPSLocationID = Guid.Empty;
            Deleted = false;
            ExistsInDatabase = false;
        }



        /// <summary>
        /// Calls SaveObject(false), so the write happens without NewRevision.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }
        /// <summary>
        /// Normal save path: records a new revision before the write.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }
        private bool SaveObject(bool AddRevision)
        {
            bool success = false;
            try
            {
                // A new object gets its id here, so the probe below finds nothing and the row is
                // inserted.
                if (NoteFileID == Guid.Empty)
                {
                    NoteFileID = Guid.NewGuid();
                }

                bool DoUPDATE = false;
                // This existence probe decides between UPDATE and INSERT.
                string CommandText = "Select notefileid From notefiles WHERE notefileid=@notefileid";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (var comm = new System.Data.SQLite.SQLiteCommand(CommandText, conn))
                    {
                        comm.Parameters.AddWithValue("@notefileid", NoteFileID);

                        using (DataTable dt = new DataTable())
                        {
                            using (var da = new System.Data.SQLite.SQLiteDataAdapter(comm))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DoUPDATE = true;
                                }
                                if (DoUPDATE)
                                {
                                    success = UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    success = InsertNew(AddRevision);
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                success = false;
                // The update and insert helpers catch their own errors and return false, but
                // failures at this level are logged and rethrown to the caller.
                throw;
            }
            return success;
        }

        /// <summary>
        /// Writes every column of the existing row. Errors are logged and reported as false rather
        /// than thrown.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool success = false;
            try
            {
                if (AddRevision)
                {
                    // The revision is recorded before the row is written.
                    NewRevision();
                }

                string CommandText = "UPDATE notefiles SET " +
                "noteid=@noteid," +
                "filereferenceid=@filereferenceid," +
                "gpslocationid=@gpslocationid," +
                "deleted=@deleted" +
                "  WHERE notefileid=@notefileid;";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (var comm = new System.Data.SQLite.SQLiteCommand(CommandText, conn))
                    {
                        comm.Parameters.AddWithValue("@noteid", NoteID);
                        comm.Parameters.AddWithValue("@filereferenceid", FileReferenceID);
                        comm.Parameters.AddWithValue("@gpslocationid", GPSLocationID);
                        // Deleted is stored as 1 or 0.
                        long n = Deleted == true ? 1 : 0;
                        comm.Parameters.AddWithValue("@deleted", n);
                        comm.Parameters.AddWithValue("@notefileid", NoteFileID);

                        comm.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;

                // Listeners are told of the update only when an event source is configured.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.NoteFile_Changed(
                        NoteID,
                        NoteFileID,
                        CREventTypeVerb.Update);
                }
                success = true;
            }
            catch (Exception ex)
            {
                logger.Error("NoteFile UpdateSaved Failed: " + ex.ToString());
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Inserts the row under the current id. Revision and error handling match UpdateSaved, but
        /// the event uses the Create verb.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool success = false;
            try
            {

                if (AddRevision)
                {
                    NewRevision();
                }

                string CommandText = "INSERT INTO notefiles (" +
                "notefileid," +
                "deleted," +
                "filereferenceid," +
                "gpslocationid," +
                "noteid)" +
                " VALUES (@notefileid," +
                "@deleted,@filereferenceid,@gpslocationid,@noteid);";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (var comm = new System.Data.SQLite.SQLiteCommand(CommandText, conn))
                    {
                        comm.Parameters.AddWithValue("@notefileid", NoteFileID);
                        comm.Parameters.AddWithValue("@noteid", NoteID);
                        comm.Parameters.AddWithValue("@filereferenceid", FileReferenceID);
                        comm.Parameters.AddWithValue("@gpslocationid", GPSLocationID);
                        long n = Deleted == true ? 1 : 0;
                        comm.Parameters.AddWithValue("@deleted", n);
                        comm.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.NoteFile_Changed(
                        NoteID,
                        NoteFileID,
                        CREventTypeVerb.Create);
                }



                success = true;
            }
            catch (Exception ex)
            {
                logger.Error("NoteFile InsertNew Failed:" + ex.ToString());
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Soft-deletes the row and records a new deleted revision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Delete from the local table only NOT any other tables
        /// </summary>
        ///<param name="AddRevision">set to true if this delete becomes a new revision,
        ///false if the revision has been already added to the db like when reciving a note fro the sync server </param>
        public bool Delete(bool AddRevision)
        {
            bool success = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }

                Guid noteid = this.NoteID;
                Guid noteFileID = this.NoteFileID;

                // Only the deleted flag changes and the row stays, so a later Load still finds it
                // with Deleted true.
                string CommandText = "Update notefiles set deleted=1 WHERE notefileid=@notefileid";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (var comm = new System.Data.SQLite.SQLiteCommand(CommandText, conn))
                    {
                        comm.Parameters.AddWithValue("@notefileid", NoteFileID);
                        comm.ExecuteNonQuery();
                    }

                    conn.Close();
                }

                // Keeps the in-memory flag in step with the row.
                Deleted = true;

                // Raised with the Destroy verb even though the row remains in the table.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.NoteFile_Changed(
                        noteid,
                        noteFileID,
                        CREventTypeVerb.Destroy);
                }
                success = true;
            }
            catch (Exception ex)
            {
                logger.Error("NoteFile Delete Failed: " + ex.ToString());
                success = false;
            }
            return success;
        }
    }
}
