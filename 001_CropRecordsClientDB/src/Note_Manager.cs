/*
 * Reads and updates notes in a local SQLite database: it finds notes by parent row and type, lists
 * note categories, attaches files and pictures, lists attachments and tracks per-user viewed
 * state. Each query method opens its own connection and selects only ids or small columns from
 * rows whose deleted flag is 0. It then wraps each id in a model object built with the same
 * DBInfo. On any exception the query methods log the full exception through NLog and return an
 * empty list rather than throwing, so callers cannot tell a failure from no matches. The
 * viewed-state helpers build on UserNotes: Viewed and SetViewedStatus read the user's usernote
 * rows first, then update them or create one.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace CropRecordsClientDB
{
    public static class Note_Manager
    {
        /// <summary>
        /// Returns the non-deleted notes of one type attached to one parent row, newest first by
        /// datecreated. An unknown parent id or a type with no notes gives an empty list, the same
        /// result as an error.
        /// </summary>
        public static List<Note> GetNotes(DBInfo dbinfo, CropRecordsPCL.Models.NoteType notetype, Guid parentrowid)
        {
            List<Note> results = new List<Note>();
            try
            {
                var sql = "SELECT noteid FROM notes WHERE ((parentrowid=@parentrowid) and (deleted=0)and (notetype=@notetype)) ORDER BY datecreated desc;";
                using (var sqlconnection = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    sqlconnection.Open();
                    using (var sqlcommand = new SQLiteCommand(sql, sqlconnection))
                    {
                        // The enum is bound as its int value, so the notetype column is compared
                        // against integers.
                        sqlcommand.Parameters.AddWithValue("@notetype", (int)notetype);
                        sqlcommand.Parameters.AddWithValue("@parentrowid", parentrowid);
                        using (DataTable dt = new DataTable())
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcommand, null))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The id is read through ToString and parsed again, so the
                                        // column can come back as either a Guid or its text form.
                                        // A value that does not parse throws, and the catch then
                                        // discards every note already gathered.
                                        var noteid = new Guid(dr["noteid"].ToString());
                                        results.Add(new Note(dbinfo, noteid));
                                    }
                                }
                            }
                        }
                    }
                    sqlconnection.Close();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                // Partial results are replaced, so a failure part way through returns an empty
                // list and never a partial one.
                results = new List<Note>();
            }
            return results;
        }

        /// <summary>
        /// Runs the same query as GetNotes once for each id in cropPlantingIds over one open
        /// connection and appends the matches in the order of the ids. Notes are therefore newest
        /// first within each parent but not across parents. An empty id list returns an empty list
        /// without querying, and a null list throws inside the try and also yields an empty list.
        /// </summary>
        public static List<Note> GetNotesForParentRowIds(DBInfo dbinfo, List<Guid> cropPlantingIds, CropRecordsPCL.Models.NoteType noteType)
        {
            List<Note> results = new List<Note>();
            try
            {
                var sql = "SELECT noteid FROM notes WHERE ((parentrowid=@parentrowid) and (deleted=0)and (notetype=@notetype)) ORDER BY datecreated desc;";
                using (var sqlconnection = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    sqlconnection.Open();
                    foreach (var id in cropPlantingIds)
                    {
                        // A new command is built for each id so that each pass binds its own
                        // @parentrowid. A duplicate id in the list adds that parent's notes twice.
                        using (var sqlcommand = new SQLiteCommand(sql, sqlconnection))
                        {
                            sqlcommand.Parameters.AddWithValue("@notetype", (int)noteType);
                            sqlcommand.Parameters.AddWithValue("@parentrowid", id);
                            using (DataTable dt = new DataTable())
                            {
                                using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcommand, null))
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in dt.Rows)
                                        {
                                            var noteid = new Guid(dr["noteid"].ToString());
                                            // An error on any later id discards the notes
                                            // collected for earlier ids, because the catch resets
                                            // the whole list.
                                            results.Add(new Note(dbinfo, noteid));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    sqlconnection.Close();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                results = new List<Note>();
            }
            return results;
        }

        /// <summary>
        /// Extension on a note that lists the non-deleted categories for the note's own type in
        /// sortorder. The note's TimingLogger is handed to the adapter, unlike the DBInfo-only
        /// overloads, which pass null.
        /// </summary>
        public static List<NoteCategory> GetAllCategories(this Note note)
        {
            List<NoteCategory> results = new List<NoteCategory>();
            try
            {
                var sql = "SELECT notecategoryid FROM notecategories WHERE ((deleted=0)and (notetype=@notetype)) ORDER BY sortorder;";
                using (var sqlconnection = new SQLiteConnection(note.DBInfo.ConnectionString))
                {
                    sqlconnection.Open();
                    using (var sqlcommand = new SQLiteCommand(sql, sqlconnection))
                    {
                        sqlcommand.Parameters.AddWithValue("@notetype", (int)note.NoteType);
                        using (DataTable dt = new DataTable())
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcommand, note.TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        var notecategoryid = new Guid(dr["notecategoryid"].ToString());
                                        results.Add(new NoteCategory(note.DBInfo, notecategoryid));
                                    }
                                }
                            }
                        }
                    }
                    sqlconnection.Close();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                results = new List<NoteCategory>();
            }
            return results;
        }

        /// <summary>
        /// Same category query as GetAllCategories, but fixed to farm notes and needing only a
        /// DBInfo, so categories can be listed without an existing note.
        /// </summary>
        public static List<NoteCategory> FarmNoteCategories(DBInfo dbinfo)
        {
            List<NoteCategory> results = new List<NoteCategory>();
            try
            {
                var sql = "SELECT notecategoryid FROM notecategories WHERE ((deleted=0)and (notetype=@notetype)) ORDER BY sortorder;";
                using (var sqlconnection = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    sqlconnection.Open();
                    using (var sqlcommand = new SQLiteCommand(sql, sqlconnection))
                    {
                        sqlcommand.Parameters.AddWithValue("@notetype", (CropRecordsPCL.Models.NoteType.FarmNote));
                        using (DataTable dt = new DataTable())
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcommand, null))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        var notecategoryid = new Guid(dr["notecategoryid"].ToString());
                                        results.Add(new NoteCategory(dbinfo, notecategoryid));
                                    }
                                }
                            }
                        }
                    }
                    sqlconnection.Close();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                results = new List<NoteCategory>();
            }
            return results;
        }

        public static List<NoteCategory> FieldNoteCategories(DBInfo dbinfo)
        {
            List<NoteCategory> results = new List<NoteCategory>();
            try
            {
                var sql = "SELECT notecategoryid FROM notecategories WHERE ((deleted=0)and (notetype=@notetype)) ORDER BY sortorder;";
                using (var sqlconnection = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    sqlconnection.Open();
                    using (var sqlcommand = new SQLiteCommand(sql, sqlconnection))
                    {
                        sqlcommand.Parameters.AddWithValue("@notetype", (CropRecordsPCL.Models.NoteType.FieldNote));
                        using (DataTable dt = new DataTable())
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcommand, null))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        var notecategoryid = new Guid(dr["notecategoryid"].ToString());
                                        results.Add(new NoteCategory(dbinfo, notecategoryid));
                                    }
                                }
                            }
                        }
                    }
                    sqlconnection.Close();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                results = new List<NoteCategory>();
            }
            return results;
        }

        /// <summary>
        /// Returns only category names, in sortorder, for the note's type. Duplicate names stay as
        /// separate entries.
        /// </summary>
        public static List<string> GetAllCategoryNames(this Note note)
        {
            List<string> results = new List<string>();
            try
            {
                var sql = "SELECT notecategoryid, notecategoryname FROM notecategories WHERE ((deleted=0)and (notetype=@notetype)) ORDER BY sortorder;";
                using (var sqlconnection = new SQLiteConnection(note.DBInfo.ConnectionString))
                {
                    sqlconnection.Open();
                    using (var sqlcommand = new SQLiteCommand(sql, sqlconnection))
                    {
                        sqlcommand.Parameters.AddWithValue("@notetype", (int)note.NoteType);
                        using (DataTable dt = new DataTable())
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcommand, note.TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // A NULL name comes back as DBNull, whose ToString gives
                                        // an empty string, so the list never contains null.
                                        string category = dr["notecategoryname"].ToString();
                                        results.Add(category);
                                    }
                                }
                            }
                        }
                    }
                    sqlconnection.Close();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                results = new List<string>();
            }
            return results;
        }

        /// <summary>
        /// Registers the file at filePath as a file reference and links it to the note through a
        /// new, saved NoteFile. Returns null when FileReference_Manager.CreateFromFile returns
        /// null.
        /// </summary>
        public static NoteFile AttachFile(this Note note, string filePath)
        {
            var dbinfo = note.DBInfo;
            NoteFile nf = null;

            string pathToUse = filePath;
            var fi = new FileInfo(filePath);
            // The existence check only gates the .jgw packaging: a missing file still goes on to
            // CreateFromFile with its original path.
            if (fi.Exists)
            {
                // ToLower makes the extension test case-insensitive, so a file ending in .JGW is
                // packaged too.
                var ext = fi.Extension.ToLower();
                if (ext == ".jgw")
                {
                    //package up the jgw file and its jpg into a single geojson file
                    var packagedFile = GeoJson_Manager.PackageGeoJson(pathToUse, note.DBInfo.TempDirectoryDaily);
                    // When PackageGeoJson returns an empty string, the original .jgw path is kept
                    // and attached on its own.
                    if (packagedFile != "")
                    {
                        pathToUse = packagedFile;
                    }
                }
            }

            var fileref = FileReference_Manager.CreateFromFile(dbinfo, pathToUse);
            if (fileref != null)
            {
                // The NoteFile row joins the note to the file reference, so it is saved only after
                // both NoteID and FileReferenceID are set.
                nf = new NoteFile(dbinfo);
                nf.NoteID = note.NoteID;
                nf.FileReferenceID = fileref.FileReferenceID;
                nf.Save();
            }
            return nf;
        }
        /// <summary>
        /// Picture variant of AttachFile. The path must exist, the reference comes from
        /// CreateFromBitmap2, and a NoteFile is saved only if that reference reports
        /// ExistsInDatabase. Otherwise null is returned and nothing is linked.
        /// </summary>
        public static NoteFile AttachPicture(this Note note, string bitmapFilePath)
        {
            NoteFile nf = null;
            if (System.IO.File.Exists(bitmapFilePath))
            {
                var fileref = FileReference_Manager.CreateFromBitmap2(note.DBInfo, bitmapFilePath);
                if (fileref != null && fileref.ExistsInDatabase)
                {
                    var att = new NoteFile(note.DBInfo)
                    {
                        NoteID = note.NoteID,
                        FileReferenceID = fileref.FileReferenceID
                    };
                    att.Save();
                    nf = att;
                }
            }
            return nf;
        }

        /// <summary>
        /// Lists the note's attachments as light stubs from a join of notefiles and filereferences.
        /// Rows deleted on either side are skipped, and the stubs are ordered by file name with
        /// NOCASE, so "b.jpg" sorts before "C.jpg".
        /// </summary>
        public static List<NoteAttachmentStub> Attachments(this Note note)
        {
            List<NoteAttachmentStub> results = new List<NoteAttachmentStub>();
            DBInfo dbinfo = note.DBInfo;
            try
            {
                var sql = "SELECT notefiles.notefileid, filereferences.filename, filereferences.filereferenceid FROM notefiles inner join filereferences on notefiles.filereferenceid = filereferences.filereferenceid WHERE ((notefiles.noteid=@noteid) and (notefiles.deleted=0) and (filereferences.deleted=0)) ORDER BY filereferences.filename COLLATE NOCASE ;";
                using (var sqlconnection = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    sqlconnection.Open();
                    using (var sqlcommand = new SQLiteCommand(sql, sqlconnection))
                    {
                        sqlcommand.Parameters.AddWithValue("@noteid", note.NoteID);
                        using (DataTable dt = new DataTable())
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcommand, note.TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // These ids are cast straight to Guid rather than parsed
                                        // from text, so this reader relies on the adapter
                                        // returning Guid values. Any other type throws, and the
                                        // catch returns an empty list.
                                        var notefileid = (Guid)dr["notefileid"];
                                        var filereferenceid = (Guid)dr["filereferenceid"];
                                        var filename = dr["filename"].ToString();
                                        results.Add(new CropRecordsPCL.Models.NoteAttachmentStub() { FileReferenceID = filereferenceid, FileName = filename, NoteFileID = notefileid });
                                    }
                                }
                            }
                        }
                    }
                    sqlconnection.Close();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                results = new List<NoteAttachmentStub>();
            }
            return results;
        }

        /// <summary>
        /// True when any of this user's non-deleted usernote rows for the note has Viewed set. With
        /// no rows, or a failed lookup, the note counts as unviewed.
        /// </summary>
        public static bool Viewed(this Note note, System.Guid UserID)
        {
            bool viewed = false;
            var userNotes = note.UserNotes(UserID);
            if (userNotes != null && userNotes.Count > 0)
            {
                foreach (var un in userNotes)
                {
                    if (un.Viewed == true)
                    {
                        viewed = true;
                    }
                }
            }
            return viewed;
        }
        public static void SetViewed(this Note note, System.Guid UserID)
        {
            note.SetViewedStatus(true, UserID);
        }
        public static void SetUnviewed(this Note note, System.Guid UserID)
        {
            note.SetViewedStatus(false, UserID);
        }
        /// <summary>
        /// Brings every usernote row for this user and note to the requested state, saving only the
        /// rows whose value differs. When no rows exist, a new row is created only for viewed=true,
        /// so marking a never-viewed note unviewed writes nothing. DateViewed is set only on a new
        /// row, not when an existing row flips back to viewed.
        /// </summary>
        static void SetViewedStatus(this Note note, bool viewed, System.Guid UserID)
        {
            var usernotes = note.UserNotes(UserID);
            if (usernotes != null)
            {
                // UserNotes returns an empty list both when there are no rows and when its query
                // fails. A failed read therefore leads here to creating a fresh viewed row.
                if (usernotes.Count > 0)
                {
                    foreach (var un in usernotes)
                    {
                        if (un.Viewed != viewed)
                        {
                            un.Viewed = viewed;
                            un.Save();
                        }
                    }
                }
                else
                {
                    if (viewed)
                    {
                        //no userNotes exist, create one
                        var un = new UserNote(note.DBInfo);
                        un.NoteID = note.NoteID;
                        un.UserID = UserID;
                        // The view time is recorded in UTC.
                        un.DateViewed = DateTime.UtcNow;
                        un.Viewed = true;
                        un.Save();
                    }
                }
            }
            else
            {
                if (viewed)
                {
                    //no userNotes exist, create one
                    var un = new UserNote(note.DBInfo);
                    un.NoteID = note.NoteID;
                    un.UserID = UserID;
                    un.DateViewed = DateTime.UtcNow;
                    un.Viewed = true;
                    un.Save();
                }
            }
        }


        /// <summary>
        /// Looks up the ids of this user's non-deleted usernote rows for the note, in no set order,
        /// and wraps each in a UserNote. Errors are logged and give an empty list.
        /// </summary>
        public static List<UserNote> UserNotes(this Note note, System.Guid UserID)
        {
            List<UserNote> results = new List<UserNote>();
            try
            {
                var sql = "SELECT usernoteid FROM usernotes WHERE ((noteid=@noteid) and (userid=@userid) and (deleted=0))";
                using (var sqlconnection = new SQLiteConnection(note.DBInfo.ConnectionString))
                {
                    sqlconnection.Open();
                    using (var sqlcommand = new SQLiteCommand(sql, sqlconnection))
                    {
                        sqlcommand.Parameters.AddWithValue("@noteid", note.NoteID);
                        sqlcommand.Parameters.AddWithValue("@userid", UserID);
                        using (DataTable dt = new DataTable())
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcommand, note.TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        var usernoteid = new Guid(dr["usernoteid"].ToString());
                                        results.Add(new UserNote(note.DBInfo, usernoteid));
                                    }
                                }
                            }
                        }
                    }
                    sqlconnection.Close();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                results = new List<UserNote>();
            }
            return results;
        }

        /// <summary>
        /// Only field notes can grant write access. The check is delegated to FieldManager with the
        /// note's ParentRowID treated as a field id, and every other note type returns false.
        /// </summary>
        public static bool UserHasWriteAccess(this Note note, Contact contact)
        {
            bool result = false;
            if (note.NoteType == CropRecordsPCL.Models.NoteType.FieldNote)
            {
                result = FieldManager.UserHasWriteAccess(new Field(note.DBInfo, note.ParentRowID), contact);
            }
            return result;
        }
    }
}
