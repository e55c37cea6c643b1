/*
 * Maps one row of the usernotes SQLite table to an object and back; each row holds a user ID, a
 * note ID, a viewed flag and a viewed time. Each public operation opens its own connection and
 * catches every exception. It logs the exception through NLog and returns false instead of
 * throwing. Save runs a SELECT on the ID, assigning a new ID when none is set, and then runs an
 * UPDATE or an INSERT; Delete only sets deleted = 1. Writes raise UserNote_Changed on
 * DBInfo.CREventSource when one is set, passing the note ID, user ID and viewed flag.
 */
using System;
using System.Data;
using System.Data.SQLite;
using NLog;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class UserNote: BaseRow, IUserNote
    {
        /// <summary>
        /// Gives BaseRow the row key, which is the same value as UserNoteID.
        /// </summary>
        public override Guid RowID()
        {
            return UserNoteID;
        }

        public Guid UserNoteID { get; set; } = Guid.Empty;
        public Guid UserID { get; set; } = Guid.Empty;
        public bool Viewed { get; set; }
        /// <summary>
        /// Defaults to the UTC time of construction and is stored as ticks.
        /// </summary>
        public DateTime DateViewed { get; set; } = System.DateTime.UtcNow;
        public Guid NoteID { get; set; }= Guid.Empty;

        public UserNote(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row at once. On a miss, the object is cleared, including UserNoteID, so a
        /// later Save inserts the row under a newly generated ID.
        /// </summary>
        public UserNote(DBInfo dbinfo, Guid UserNoteID)
        {
            init();
            DBInfo = dbinfo;
            this.Load(UserNoteID);
        }

        private void init()
        {
            TableName = "usernotes";
            ObjectName = "usernote";
        }

        /// <summary>
        /// Saves and calls NewRevision before writing; returns false if any step threw.
        /// </summary>
        public Boolean Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Saves without calling NewRevision.
        /// </summary>
        public Boolean Save(Revision rev)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// An empty ID is replaced by a new Guid before the existence check. A row with deleted = 1
        /// still matches the SELECT, so saving a soft-deleted note updates that row. The result is
        /// the one returned by UpdateSaved or InsertNew, or false if the check threw.
        /// </summary>
        public Boolean SaveObject(Boolean AddRevision)
        {
            Boolean Result = false;
            try
            {
                if (UserNoteID == Guid.Empty)
                {
                    UserNoteID = System.Guid.NewGuid();
                }

                Boolean SavedAlready = false;

                String query = "SELECT usernoteid FROM usernotes WHERE usernoteid=@usernoteid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new SQLiteCommand(query, cn))
                    {
                        cmd.Parameters.AddWithValue("@usernoteid", UserNoteID);
                        using (var dt = new DataTable())
                        {
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    SavedAlready = true;
                                }
                            }
                        }
                    }
                    cn.Close();
                }

                //else save new.


                if (SavedAlready)
                {
                    Result = UpdateSaved(AddRevision);
                }
                else
                {
                    Result = InsertNew(AddRevision);
                }

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Returns true only when the row exists, and an empty ID skips the query. Columns are cast
        /// directly, so a NULL or unexpected type throws; the catch logs the exception and returns
        /// false.
        /// </summary>
        public Boolean Load(Guid UserNoteIDToLoad)
        {
            Boolean Result = false;
            try
            {
                if (UserNoteIDToLoad != Guid.Empty)
                {
                    String query = "SELECT * FROM usernotes WHERE usernoteid=@usernoteid";
                    using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (var cmd = new SQLiteCommand(query, cn))
                        {
                            cmd.Parameters.AddWithValue("@usernoteid", UserNoteIDToLoad);
                            using (var dt = new DataTable())
                            {
                                using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow row = dt.Rows[0];
                                        // The ID is set only when the row is found; on a miss,
                                        // Clear below empties it.
                                        UserNoteID = UserNoteIDToLoad;
                                        UserID = (Guid)row["userid"];
                                        // dateviewed holds DateTime ticks, and the kind is set to
                                        // UTC.
                                        DateViewed = new DateTime((Int64)row["dateviewed"], DateTimeKind.Utc);
                                        Int64 deleted = (Int64)row["deleted"];
                                        Deleted = (deleted == 0) ? false : true;
                                        // Any nonzero value reads as true, for both deleted and
                                        // viewed.
                                        Int64 viewed = (Int64)row["viewed"];
                                        Viewed = (viewed == 0) ? false : true;
                                        NoteID = (Guid)row["noteid"];
                                        Result = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }


                if (Result == false)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// NewRevision runs before the UPDATE, and the Update event is raised only after the write
        /// succeeds. An exception at any step skips the event and returns false.
        /// </summary>
        private Boolean UpdateSaved(Boolean AddRevision)
        {

            Boolean Result = false;
            try
            {

                if (AddRevision)
                {
                    //add revision
                    NewRevision();
                }

                String query = "UPDATE usernotes SET userid=@userid,noteid=@noteid,viewed=@viewed,dateviewed=@dateviewed,deleted=@deleted " +
                    " WHERE usernoteid=@usernoteid;";
                using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                    {
                        cmd.Parameters.AddWithValue("@userid", this.UserID);
                        cmd.Parameters.AddWithValue("@noteid", this.NoteID);
                        cmd.Parameters.AddWithValue("@dateviewed", this.DateViewed.Ticks);
                        cmd.Parameters.AddWithValue("@usernoteid", this.UserNoteID);
                        cmd.Parameters.AddWithValue("@viewed", this.Viewed);
                        Int64 deleted = (this.Deleted) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }

                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.UserNote_Changed(NoteID, UserID, Viewed, CREventTypeVerb.Update);
                }

                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Follows the same order as UpdateSaved: revision, then INSERT, then a Create event. An
        /// existing usernoteid would break the primary key, and SaveObject checks for one before
        /// calling this.
        /// </summary>
        private Boolean InsertNew(Boolean AddRevision)
        {
            Boolean Result = false;
            try
            {

                if (AddRevision)
                {
                    //add revision
                    NewRevision();
                }

                String query = "INSERT INTO usernotes (usernoteid,userid,noteid,deleted,viewed,dateviewed) VALUES" +
                                " (@usernoteid,@userid,@noteid,@deleted,@viewed,@dateviewed);";

                using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                    {

                        cmd.Parameters.AddWithValue("@usernoteid", this.UserNoteID);
                        Int64 deleted = (this.Deleted) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);
                        cmd.Parameters.AddWithValue("@userid", this.UserID);
                        cmd.Parameters.AddWithValue("@noteid", this.NoteID);
                        // Stored as 0 or 1, so the Int64 read in Load gives back the same flag.
                        Int64 viewed = (this.Viewed) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@viewed", viewed);
                        cmd.Parameters.AddWithValue("@dateviewed", this.DateViewed.Ticks);
                        cmd.ExecuteNonQuery();
                    }

                    cn.Close();
                }

                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.UserNote_Changed(NoteID, UserID, Viewed, CREventTypeVerb.Create);                    
                }


                return true;

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Resets the row fields to their defaults; DateViewed becomes the current UTC time.
        /// </summary>
        private void Clear()
        {
            UserNoteID = Guid.Empty;
            UserID = Guid.Empty;
            DateViewed = System.DateTime.UtcNow;
            Viewed = false;
            NoteID = Guid.Empty;
        }

        public Boolean Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// This is a soft delete: the row stays in the table with deleted = 1. The note ID, user ID
        /// and viewed flag are copied before Clear empties them, and the Destroy event carries the
        /// copies. Deleted is set after Clear, so the object reports itself as deleted.
        /// </summary>
        public Boolean Delete(Boolean AddRevision)
        {
            Boolean Result = false;
            try
            {
                if (AddRevision)
                {
                    // The deleted revision is recorded before the row is marked.
                    NewDeletedRevision();
                }

                //save the userid for the oberver changed event.
                Guid noteid = this.NoteID;
                Guid userid = this.UserID;
                Boolean viewed = this.Viewed;

                String query = "Update usernotes set deleted=1 WHERE usernoteid=@usernoteid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                    {
                        cmd.Parameters.AddWithValue("@usernoteid", UserNoteID);
                        cmd.ExecuteNonQuery();
                    }

                    cn.Close();
                }
                Clear();
                Deleted = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.UserNote_Changed(noteid, userid, viewed, CREventTypeVerb.Destroy);
                }

                Result = true;

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                Result = false;
            }
            return Result;
        }



    }
}
