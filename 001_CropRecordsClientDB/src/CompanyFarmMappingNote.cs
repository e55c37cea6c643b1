/*
 * Maps one row of the companyfarmmappingnotes table, a note tied to a company, a farm and a
 * season, onto an object that can load, save and soft-delete itself. Each database step opens its
 * own SQLite connection inside a process-wide lock on the DatabaseLocker type. Saving first checks
 * whether the ID is already stored and then updates or inserts, creating a revision beforehand
 * when asked. Every update, insert and delete is reported through DBInfo.CREventSource when one is
 * set. Deleting only sets the deleted flag and clears the in-memory fields.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Xml.Serialization;
using CropRecordsCore;
using CropRecordsPCL.Logging;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    public class CompanyFarmMappingNote : BaseRow, CropRecordsPCL.Models.ICompanyFarmMappingNote
    {
        /// <summary>
        /// Primary key. Guid.Empty means the note has no ID yet, and SaveObject assigns a fresh
        /// GUID in that case.
        /// </summary>
        public Guid CompanyFarmMappingNoteID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        /// <summary>
        /// Stored and compared as exact text; the manager lookup matches season with plain
        /// equality.
        /// </summary>
        public string Season { get; set; } = "";
        public string Note { get; set; } = "";

        public override Guid RowID()
        {
            return CompanyFarmMappingNoteID;
        }

        /// <summary>
        /// Builds an empty note bound to the given database. Nothing is read until Load is called.
        /// </summary>
        public CompanyFarmMappingNote(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Each read builds a new Company from the current CompanyID. Assigning null leaves
        /// CompanyID unchanged.
        /// </summary>
        public Company Company
        {
            get { return new Company(DBInfo, CompanyID); }
            set
            {
                if (value != null)
                {
                    CompanyID = value.CompanyID;
                }
            }
        }

        /// <summary>
        /// Each read builds a new Farm_Desktop from the current FarmID. Assigning null leaves
        /// FarmID unchanged.
        /// </summary>
        public Farm_Desktop Farm
        {
            get { return new Farm_Desktop(DBInfo, FarmID); }
            set
            {
                if (value != null)
                {
                    FarmID = value.FarmID;
                }
            }
        }

        /// <summary>
        /// Loads the row at once. If no row matches, the object comes back with cleared fields but
        /// still carries the requested ID, so a later Save inserts under that ID.
        /// </summary>
        public CompanyFarmMappingNote(DBInfo dbinfo, Guid CompanyFarmMappingNoteID)
        {
            init();
            DBInfo = dbinfo;
            Load(CompanyFarmMappingNoteID);
        }

        void init()
        {
            TableName = "companyfarmmappingnotes";
            ObjectName = "companyfarmmappingnote";
        }

        public bool Reload()
        {
            return Load(CompanyFarmMappingNoteID);
        }

        /// <summary>
        /// Returns true only when a row with this ID exists. An empty ID skips the query and
        /// returns false. Soft-deleted rows are still loaded, with Deleted set to true.
        /// </summary>
        public bool Load(Guid CompanyFarmMappingNoteIDToLoad)
        {
            bool ReturnValue = false;


            if (CompanyFarmMappingNoteIDToLoad != Guid.Empty)
            {
                string sql = "SELECT * FROM companyfarmmappingnotes WHERE companyfarmmappingnoteid=@companyfarmmappingnoteid";

                // The lock on the DatabaseLocker type serialises the database access in these
                // methods across all instances in the process.
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                        {

                            cmd.Parameters.AddWithValue("@companyfarmmappingnoteid", CompanyFarmMappingNoteIDToLoad);

                            using (var dataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                dataAdapter.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    var aRow = dt.Rows[0];
                                    CompanyFarmMappingNoteID = CompanyFarmMappingNoteIDToLoad;
                                    // The companyid and farmid columns are read as text and
                                    // parsed, so a value that is not a GUID string throws
                                    // FormatException.
                                    CompanyID = new Guid(aRow["companyid"].ToString());
                                    FarmID = new Guid(aRow["farmid"].ToString());
                                    Season = aRow["season"].ToString();
                                    Note = aRow["note"].ToString();

                                    // The deleted column is cast straight to long, so it must hold
                                    // an integer; any non-zero value counts as deleted.
                                    long LongDeleted = (long)aRow["deleted"];
                                    Deleted = (LongDeleted == 0) ? false : true;
                                    ExistsInDatabase = true;
                                    ReturnValue = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }

            // On failure the fields are wiped and only the ID is put back. For example, Load(x)
            // for a missing x leaves CompanyFarmMappingNoteID equal to x, with CompanyID and
            // FarmID empty.
            if (!ReturnValue)
            {
                ClearObject();
                CompanyFarmMappingNoteID = CompanyFarmMappingNoteIDToLoad;
            }

            return ReturnValue;
        }

        /// <summary>
        /// Resets the ID and all data fields to their defaults. Load and Delete both rely on it.
        /// </summary>
        void ClearObject()
        {
            CompanyFarmMappingNoteID = Guid.Empty;
            CompanyID = Guid.Empty;
            FarmID = Guid.Empty;
            Season = "";
            Note = "";
            Deleted = false;

        }

        /// <summary>
        /// The sync factory calls this overload with its own revision. It passes false, so
        /// SaveObject does not call NewRevision, and the event carries an empty source screen.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false, Guid.Empty);
        }

        /// <summary>
        /// Goes through Save(Guid.Empty), so a revision is created and the event carries an empty
        /// source screen.
        /// </summary>
        public void Save()
        {
            Save(Guid.Empty);
        }

        public void Save(Guid sourceScreen)
        {
            SaveObject(true, sourceScreen);
        }

        /// <summary>
        /// Gives the row a new GUID if it has none, then checks in a first locked query whether
        /// that ID is stored. It then hands off to UpdateSaved or InsertNew, each of which takes
        /// the lock again for its write.
        /// </summary>
        void SaveObject(bool AddRevision, Guid sourceScreen)
        {
            if (CompanyFarmMappingNoteID == Guid.Empty)
                CompanyFarmMappingNoteID = Guid.NewGuid();


            bool ExistsBool = false;
            lock (typeof(DatabaseLocker))
            {
                // Only the ID is selected. The row's presence, whether or not it is soft-deleted,
                // decides between update and insert.
                string sql = "Select companyfarmmappingnoteid From companyfarmmappingnotes WHERE companyfarmmappingnoteid = @companyfarmmappingnoteid";


                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                    {
                        connection.Open();

                        DataTable dt = null;
                        cmd.Parameters.AddWithValue("@companyfarmmappingnoteid", CompanyFarmMappingNoteID);

                        using (var dataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {

                            dt = new DataTable();

                            dataAdapter.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                ExistsBool = true;
                            }
                        }
                    }

                    connection.Close();
                }

            }

            if (ExistsBool)
            {
                UpdateSaved(AddRevision, sourceScreen);
            }
            else
            {
                InsertNew(AddRevision, sourceScreen);
            }

        }

        /// <summary>
        /// Writes every field over the existing row, including the deleted flag, and raises an
        /// Update event. When AddRevision is true, the revision is created before the write.
        /// </summary>
        void UpdateSaved(bool AddRevision, Guid sourceScreen)
        {
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE companyfarmmappingnotes SET companyid=@companyid,farmid=@farmid,season=@season,note=@note,deleted=@deleted WHERE companyfarmmappingnoteid=@companyfarmmappingnoteid;";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                    {
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.Parameters.AddWithValue("@season", Season);
                        cmd.Parameters.AddWithValue("@note", Note);
                        cmd.Parameters.AddWithValue("@companyfarmmappingnoteid", CompanyFarmMappingNoteID);
                        // Deleted is stored as 1 or 0, matching how Load reads it back.
                        long longDeleted = (Deleted != false) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", longDeleted);
                        cmd.ExecuteNonQuery();
                    }

                    connection.Close();
                }

                ExistsInDatabase = true;

                // The event is raised while the lock is still held, with the values just written.
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.CompanyFarmMappingNote_Changed(CompanyFarmMappingNoteID,
                                                                                CompanyID,
                                                                                FarmID,
                                                                                Season,
                                                                                Note,
                                                                                sourceScreen,
                                                                                CREventTypeVerb.Update);
            }

        }

        /// <summary>
        /// Inserts a new row with all six columns and raises a Create event. When AddRevision is
        /// true, the revision is created first.
        /// </summary>
        void InsertNew(bool AddRevision, Guid sourceScreen)
        {
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT INTO companyfarmmappingnotes (companyfarmmappingnoteid,deleted,companyid,farmid,season,note) VALUES (@companyfarmmappingnoteid,@deleted,@companyid,@farmid,@season,@note);";


                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                    {
                        cmd.Parameters.AddWithValue("@companyfarmmappingnoteid", CompanyFarmMappingNoteID);
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.Parameters.AddWithValue("@season", Season);
                        cmd.Parameters.AddWithValue("@note", Note);
                        long longDeleted = (Deleted != false) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", longDeleted);
                        cmd.ExecuteNonQuery();
                    }

                    connection.Close();
                }

                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.CompanyFarmMappingNote_Changed(CompanyFarmMappingNoteID,
                                                                                CompanyID,
                                                                                FarmID,
                                                                                Season,
                                                                                Note,
                                                                                sourceScreen,
                                                                                CREventTypeVerb.Create);
            }

        }

        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public void Delete(Guid sourceScreen)
        {
            Delete(true, sourceScreen);
        }

        /// <summary>
        /// Marks the stored row deleted, clears this object and raises a Destroy event carrying the
        /// values the row had before clearing.
        /// </summary>
        public void Delete(bool AddRevision, Guid sourceScreen)
        {
            if (AddRevision)
                NewDeletedRevision();

            // The values are copied first because ClearObject below wipes them, and the Destroy
            // event still needs them.
            var parmCompanyFarmMappingNoteID = CompanyFarmMappingNoteID;
            var parmCompanyID = CompanyID;
            var parmFarmID = FarmID;
            var parmSeason = Season;
            var parmNote = Note;

            lock (typeof(DatabaseLocker))
            {
                // Only the flag changes. The row stays in the table, and Load can still read it.
                string sql = "Update companyfarmmappingnotes set deleted = 1 WHERE companyfarmmappingnoteid=@companyfarmmappingnoteid";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                    {

                        connection.Open();
                        cmd.Parameters.AddWithValue("@companyfarmmappingnoteid", CompanyFarmMappingNoteID);
                        cmd.ExecuteNonQuery();

                        ClearObject();
                    }

                    connection.Close();
                }
            }

            // ClearObject reset Deleted to false, so it is set again here. After Delete the object
            // holds an empty ID with Deleted true.
            Deleted = true;

            if (DBInfo.CREventSource != null)
                DBInfo.CREventSource.CompanyFarmMappingNote_Changed(parmCompanyFarmMappingNoteID,
                                                                            parmCompanyID,
                                                                            parmFarmID,
                                                                            parmSeason,
                                                                            parmNote,
                                                                            sourceScreen,
                                                                            CREventTypeVerb.Destroy);
        }

    }
}
