/*
 * Extension methods that attach data-access behaviour to WeedObservation rows stored in SQLite.
 * The child-collection readers share one pattern: open a connection from the observation's DBInfo,
 * select the ids of undeleted child rows whose weedobservationid matches, close the connection,
 * then construct one row object per id. CopyAsNew builds on those readers to clone an observation
 * and all its detail rows under a new planting. The image and note helpers create file references
 * or notes and link them back to the observation by its id. Write permission is not decided here
 * but taken from the observation's crop planting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.IO;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class WeedObservation_Manager
    {
        #region /* ----- Generic methods ----- */
        /// <summary>
        /// An attached map is represented only by a non-empty FieldMapFileReferenceID. Whether the
        /// referenced file still exists is not checked.
        /// </summary>
        public static bool MapIsAttached(this WeedObservation weedObservation)
        {
            bool returnValue = false;
            if (weedObservation.FieldMapFileReferenceID != Guid.Empty)
            {
                returnValue = true;
            }
            return returnValue;
        }
        #endregion

        #region /* ------ SubCollection related methods ------- */
        

        /// <summary>
        /// Returns the crop stages with deleted=0 for this observation, in whatever order SQLite
        /// yields, because the query has no ORDER BY. Zero matches give an empty list, not null.
        /// </summary>
        public static List<WeedObservationCropStage> WeedObservationCropStages(this WeedObservation weedObservation)
        {
            List<WeedObservationCropStage> returnlist = new List<WeedObservationCropStage>();
            string sql = "SELECT * FROM weedobservationcropstages WHERE weedobservationid=@weedobservationid and (deleted=0)";
            List<Guid> weedobservationcropstageids = new List<Guid>();

            using (SQLiteConnection conn = new SQLiteConnection(weedObservation.DBInfo.ConnectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    // The observation id is bound as a parameter, and the query also excludes
                    // soft-deleted rows through deleted=0.
                    cmd.Parameters.AddWithValue("@weedobservationid", weedObservation.WeedObservationID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, weedObservation.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    // The other readers parse the id from its string form, but
                                    // this one unboxes the column value directly, so it relies on
                                    // the adapter yielding this column as a Guid.
                                    Guid rowid = (Guid)row["weedobservationcropstageid"];
                                    weedobservationcropstageids.Add(rowid);
                                }
                            }
                        }
                    }
                }
                // Ids are gathered while the connection is open, and the row objects are
                // constructed only after it is disposed, so no row object is built while this
                // connection is still held.
                conn.Close();
            }
            foreach (Guid id in weedobservationcropstageids)
            {
                returnlist.Add(new WeedObservationCropStage(weedObservation.DBInfo, id));
            }

            return returnlist;
        }

        /// <summary>
        /// Same pattern as the crop stage reader, but it selects only the id column and parses it
        /// from text with new Guid(string), which throws FormatException if a stored id is not in a
        /// Guid format.
        /// </summary>
        public static List<DiseaseObservationDetail> DiseaseObservationDetails(this WeedObservation weedObservation)
        {
            List<DiseaseObservationDetail> returnlist = new List<DiseaseObservationDetail>();

            string sql = "SELECT diseaseobservationdetailid FROM diseaseobservationdetails WHERE weedobservationid=@weedobservationid and deleted = 0";
            List<Guid> ids = new List<Guid>();
            using (SQLiteConnection conn = new SQLiteConnection(weedObservation.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@weedobservationid", weedObservation.WeedObservationID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, weedObservation.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    Guid rowid = new Guid(row["diseaseobservationdetailid"].ToString());
                                    ids.Add(rowid);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid id in ids)
            {
                returnlist.Add(new DiseaseObservationDetail(weedObservation.DBInfo, id));
            }
            return returnlist;
        }

        /// <summary>
        /// Identical in shape to DiseaseObservationDetails but reads insect details, and the
        /// results are unordered.
        /// </summary>
        public static List<InsectObservationDetail> InsectObservationDetails(this WeedObservation weedObservation)
        {
            List<InsectObservationDetail> returnlist = new List<InsectObservationDetail>();

            string sql = "SELECT insectobservationdetailid FROM insectobservationdetails WHERE weedobservationid=@weedobservationid and deleted = 0";
            List<Guid> ids = new List<Guid>();
            using (SQLiteConnection conn = new SQLiteConnection(weedObservation.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@weedobservationid", weedObservation.WeedObservationID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, weedObservation.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    Guid rowid = new Guid(row["insectobservationdetailid"].ToString());
                                    ids.Add(rowid);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid id in ids)
            {
                returnlist.Add(new InsectObservationDetail(weedObservation.DBInfo, id));
            }
            return returnlist;
        }

        /// <summary>
        /// Convenience overload that leaves the new observation unlinked to any field operation by
        /// passing Guid.Empty as FieldWorkOrderID.
        /// </summary>
        public static WeedObservation CopyAsNew(this WeedObservation weedObservation, Guid CropPlantingID, Guid FarmContactID)
        {
            return CopyAsNew(weedObservation, CropPlantingID, FarmContactID, Guid.Empty);
        }

        /// <summary>
        /// Clones this observation under another crop planting and farm contact, then duplicates
        /// its weed, insect, disease and crop health detail rows under the clone. Only the fields
        /// copied below carry over. Others, such as Complete, FieldMapFileReferenceID and
        /// GPSLocationID, stay as a freshly constructed WeedObservation holds them.
        /// </summary>
        public static WeedObservation CopyAsNew(this WeedObservation weedObservation, Guid CropPlantingID, Guid FarmContactID, Guid FieldWorkOrderID)
        {
            WeedObservation newWeedObservation = new WeedObservation(weedObservation.DBInfo);
            newWeedObservation.ObservationType = weedObservation.ObservationType;
            newWeedObservation.Severity = weedObservation.Severity;
            newWeedObservation.FieldVolunteerRating = weedObservation.FieldVolunteerRating;
            newWeedObservation.Notes = weedObservation.Notes;
            newWeedObservation.CropPlantingID = CropPlantingID;
            // FieldID is taken from the target planting rather than from the source observation,
            // so the copy's field matches the planting it is attached to.
            CropPlanting cp = new CropPlanting(weedObservation.DBInfo, CropPlantingID);

            newWeedObservation.FieldID = cp.FieldID;

            // ObservationDate uses local time, while the detail creation times below are set in
            // UTC.
            newWeedObservation.ObservationDate = DateTime.Now; // Assuming the observation occurs now.
            newWeedObservation.FarmContactID = FarmContactID;
            newWeedObservation.FieldOperationID = FieldWorkOrderID;
            // The parent is saved before any child row, so the children that reference its
            // WeedObservationID are written after the row they point to.
            newWeedObservation.Save();

            // Weed detail rows get creation times one millisecond apart, in the weedname order
            // that WeedObservationDetails returns. Three details starting at T get T, T+1 ms and
            // T+2 ms, so sorting by DateCreated reproduces that order. The insect, disease and
            // crop health copies keep their loaded DateCreated.
            DateTime DateCreated = DateTime.Now.ToUniversalTime();
            foreach (WeedObservationDetail weeddetail in weedObservation.WeedObservationDetails())
            {
                // The loaded source detail object itself is reused: it receives a new id and the
                // new parent id before Save, so the copy carries every other field of the
                // original.
                weeddetail.WeedObservationDetailID = Guid.NewGuid();
                weeddetail.WeedObservationID = newWeedObservation.WeedObservationID;
                weeddetail.DateCreated = DateCreated;
                DateCreated = DateCreated.AddMilliseconds(1);
                weeddetail.Save();
            }
            foreach (InsectObservationDetail insectdetail in weedObservation.InsectObservationDetails())
            {
                insectdetail.InsectObservationDetailID = Guid.NewGuid();
                insectdetail.WeedObservationID = newWeedObservation.WeedObservationID;
                insectdetail.Save();
            }
            foreach (DiseaseObservationDetail diseasedetail in weedObservation.DiseaseObservationDetails())
            {
                diseasedetail.DiseaseObservationDetailID = Guid.NewGuid();
                diseasedetail.WeedObservationID = newWeedObservation.WeedObservationID;
                diseasedetail.Save();
            }
            foreach (CropHealthObservationDetail crophealthdetail in weedObservation.CropHealthObservationDetails())
            {
                crophealthdetail.CropHealthObservationDetailID = Guid.NewGuid();
                crophealthdetail.WeedObservationID = newWeedObservation.WeedObservationID;
                crophealthdetail.Save();
            }
            return newWeedObservation;
        }

        /// <summary>
        /// Looks up the crop stage recorded for one planting variety. If none matches, an unsaved
        /// WeedObservationCropStage built from DBInfo alone is returned instead of null. If several
        /// match, the first row returned wins.
        /// </summary>
        public static WeedObservationCropStage GetCropStageForCropPlantingVariety(this WeedObservation weedObservation, Guid CropPlantingVarietyID)
        {
            WeedObservationCropStage returnobject = new WeedObservationCropStage(weedObservation.DBInfo);

            string sql = "SELECT * FROM weedobservationcropstages WHERE weedobservationid=@weedobservationid and (deleted=0) and cropplantingvarietyid=@cropplantingvarietyid";

            using (SQLiteConnection conn = new SQLiteConnection(weedObservation.DBInfo.ConnectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@weedobservationid", weedObservation.WeedObservationID);
                    cmd.Parameters.AddWithValue("@cropplantingvarietyid", CropPlantingVarietyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, weedObservation.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                Guid stagerowid = (Guid)dt.Rows[0]["weedobservationcropstageid"];
                                returnobject = new WeedObservationCropStage(weedObservation.DBInfo, stagerowid);
                            }
                        }
                    }
                }
                conn.Close();
            }
            return returnobject;
        }

        /// <summary>
        /// Same id-then-construct pattern for crop health details, unordered. CopyAsNew uses it to
        /// find the rows to duplicate.
        /// </summary>
        public static List<CropHealthObservationDetail> CropHealthObservationDetails(this WeedObservation weedObservation)
        {
            List<CropHealthObservationDetail> returnlist = new List<CropHealthObservationDetail>();

            string sql = "SELECT crophealthobservationdetailid FROM crophealthobservationdetails WHERE weedobservationid=@weedobservationid and deleted = 0";
            List<Guid> ids = new List<Guid>();
            using (SQLiteConnection conn = new SQLiteConnection(weedObservation.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@weedobservationid", weedObservation.WeedObservationID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, weedObservation.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    Guid rowid = new Guid(row["crophealthobservationdetailid"].ToString());
                                    ids.Add(rowid);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid id in ids)
            {
                returnlist.Add(new CropHealthObservationDetail(weedObservation.DBInfo, id));
            }
            return returnlist;
        }

        /// <summary>
        /// Orders by weedtype first and by weedname within each type, so details of the same type
        /// are grouped together.
        /// </summary>
        public static List<WeedObservationDetail> WeedObservationDetailsSortedByWeedType(this WeedObservation weedObservation)
        {
            List<WeedObservationDetail> returnlist = new List<WeedObservationDetail>();

            string sql = "SELECT weedobservationdetailid FROM weedobservationdetails WHERE weedobservationid=@weedobservationid and deleted = 0 ORDER BY weedtype, weedname";
            List<Guid> weedobservationdetailids = new List<Guid>();

            using (SQLiteConnection conn = new SQLiteConnection(weedObservation.DBInfo.ConnectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@weedobservationid", weedObservation.WeedObservationID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, weedObservation.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    Guid rowid = new Guid(row["weedobservationdetailid"].ToString());
                                    weedobservationdetailids.Add(rowid);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid detailid in weedobservationdetailids)
            {
                returnlist.Add(new WeedObservationDetail(weedObservation.DBInfo, detailid));
            }
            return returnlist;
        }

        /// <summary>
        /// Sorted by weedname only. CopyAsNew uses this reader, so this order fixes the order in
        /// which copied weed details get their creation timestamps.
        /// </summary>
        public static List<WeedObservationDetail> WeedObservationDetails(this WeedObservation weedObservation)
        {
            List<WeedObservationDetail> returnlist = new List<WeedObservationDetail>();

            string sql = "SELECT weedobservationdetailid FROM weedobservationdetails WHERE weedobservationid=@weedobservationid and deleted = 0 Order By weedname";
            List<Guid> weedobservationdetailids = new List<Guid>();

            using (SQLiteConnection conn = new SQLiteConnection(weedObservation.DBInfo.ConnectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@weedobservationid", weedObservation.WeedObservationID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, weedObservation.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    Guid rowid = new Guid(row["weedobservationdetailid"].ToString());
                                    weedobservationdetailids.Add(rowid);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid detailid in weedobservationdetailids)
            {
                returnlist.Add(new WeedObservationDetail(weedObservation.DBInfo, detailid));
            }
            return returnlist;
        }

        /// <summary>
        /// Runs the same filter and ordering as WeedObservationDetails and returns undeleted weed
        /// details ordered by weedname.
        /// </summary>
        public static List<WeedObservationDetail> WeedObservationDetailsSortedByWeedName(this WeedObservation weedObservation)
        {
            List<WeedObservationDetail> returnlist = new List<WeedObservationDetail>();

            string sql = "SELECT weedobservationdetailid FROM weedobservationdetails WHERE weedobservationid=@weedobservationid and deleted = 0 ORDER BY weedname";
            List<Guid> weedobservationdetailids = new List<Guid>();

            using (SQLiteConnection conn = new SQLiteConnection(weedObservation.DBInfo.ConnectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@weedobservationid", weedObservation.WeedObservationID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, weedObservation.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    Guid rowid = new Guid(row["weedobservationdetailid"].ToString());
                                    weedobservationdetailids.Add(rowid);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid detailid in weedobservationdetailids)
            {
                returnlist.Add(new WeedObservationDetail(weedObservation.DBInfo, detailid));
            }
            return returnlist;
        }

        #endregion

        #region /* ------- Methods related to Images attached to Weed Observation --------- */

        /// <summary>
        /// Stores the file at ImageFileName as a file reference and makes it the observation's map.
        /// Returns false and leaves the observation unchanged when the path does not exist or the
        /// created reference is null or not in the database. On success the observation is saved
        /// immediately.
        /// </summary>
        public static bool SetImage(this WeedObservation weedObservation, string ImageFileName)
        {
            var returnval = false;
            if (File.Exists(ImageFileName))
            {
                var imagefileref = FileReference_Manager.CreateFromFile(weedObservation.DBInfo, ImageFileName);
                if (imagefileref != null && imagefileref.ExistsInDatabase)
                {
                    weedObservation.FieldMapFileReferenceID = imagefileref.FileReferenceID;
                    weedObservation.Save();
                    returnval = true;
                }
            }
            return returnval;
        }

        /// <summary>
        /// Same as SetImage, except that the file reference is built with CreateFromBitmap2 from a
        /// bitmap path.
        /// </summary>
        public static bool SetImageBitmap(this WeedObservation weedObservation, string bitmapFilePath)
        {
            var returnval = false;
            if (System.IO.File.Exists(bitmapFilePath))
            {
                var imagefileref = FileReference_Manager.CreateFromBitmap2(weedObservation.DBInfo, bitmapFilePath);
                if (imagefileref != null && imagefileref.ExistsInDatabase)
                {
                    weedObservation.FieldMapFileReferenceID = imagefileref.FileReferenceID;
                    weedObservation.Save();
                    returnval = true;
                }
            }
            return returnval;
        }

        /// <summary>
        /// Attaches a picture as a note rather than as the map. It creates a WeedObservationNote in
        /// the Picture category, parented to this observation, and then a NoteFile linking that
        /// note to the new file reference. Returns null when the file is missing or the reference
        /// could not be stored, so callers must check the result.
        /// </summary>
        public static Note AttachPicture(this WeedObservation weedObservation, string bitmapFilePath, Guid FarmContactID)
        {
            Note n = null;
            if (System.IO.File.Exists(bitmapFilePath))
            {
                var imagefileref = FileReference_Manager.CreateFromBitmap2(weedObservation.DBInfo, bitmapFilePath);
                if (imagefileref != null && imagefileref.ExistsInDatabase)
                {
                    var note = new Note(weedObservation.DBInfo);
                    note.NoteType = NoteType.WeedObservationNote;
                    note.FarmContactID = FarmContactID;
                    note.NoteCategory = "Picture";
                    note.ParentRowID = weedObservation.WeedObservationID;
                    // The note is saved before the NoteFile is created because the NoteFile takes
                    // its NoteID.
                    note.Save();
                    var notefile = new NoteFile(weedObservation.DBInfo);
                    notefile.NoteID = note.NoteID;
                    notefile.FileReferenceID = imagefileref.FileReferenceID;
                    notefile.Save();
                    n = note;
                }
            }
            return n;
        }

        #endregion

        #region /* -- Methods related to Notes that pertain to the Weed Observation -- */

        /// <summary>
        /// Notes are found through the note type WeedObservationNote and the observation's id, the
        /// same pair that AttachPicture writes as NoteType and ParentRowID.
        /// </summary>
        public static List<Note> Notes(this WeedObservation weedObservation)
        {
            List<Note> returnlist = new List<Note>();

            returnlist = Note_Manager.GetNotes(weedObservation.DBInfo, NoteType.WeedObservationNote, weedObservation.WeedObservationID);

            return returnlist;
        }

        /// <summary>
        /// Counts the notes and sums the attachments across them. For two notes with three and zero
        /// attachments, the summary holds 2 and 3. Attachments are fetched with one call per note.
        /// </summary>
        public static WeedObservationNoteSummary GetNotesSummary(this WeedObservation weedObservation)
        {
            var summary = new WeedObservationNoteSummary();

            var notes = weedObservation.Notes();

            summary.numberofnotes = notes.Count;

            foreach (var note in notes)
            {
                summary.numberoffiles += Note_Manager.Attachments(note).Count;
            }
            return summary;
        }

        #endregion

        #region /* -- Methods related to Users who can edit the weed observation -- */

        /// <summary>
        /// Returns true if the Contact is authorized to edit the weed observation, false otherwise.
        /// Currently a weed observation is owned by a single cropplanting.
        /// If the user has write access to the associated cropplanting then the user has write access
        /// </summary>
        public static bool UserHasWriteAccess(this WeedObservation weedobservation, Contact contact)
        {
            var returnvalue = false;

            returnvalue = new CropPlanting(weedobservation.DBInfo, weedobservation.CropPlantingID).UserHasWriteAccess(contact);

            return returnvalue;
        }

        #endregion
    }

    /// <summary>
    /// Both counts start at zero, so an observation without notes yields 0 and 0.
    /// </summary>
    public class WeedObservationNoteSummary
    {
        public int numberofnotes { get; set; }
        public int numberoffiles { get; set; }

        public WeedObservationNoteSummary()
        {
            numberofnotes = 0;
            numberoffiles = 0;
        }
    }
}
