/*
 * Maps one row of the farmsummaryimages SQLite table to an object that also serves the summary
 * image view model. Load runs a SELECT by id and hands the row to LoadFromDataRow. Save looks the
 * id up, then calls UpdateSaved or InsertNew, and Delete sets the deleted flag instead of removing
 * the row. Each database step opens its own connection inside a lock on typeof(DatabaseLocker),
 * and writes notify DBInfo.CREventSource when one is set. DBInfo comes from the constructors and
 * must be present before any load, save or delete.
 */
using System;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using System.Data.SQLite;
using System.Data;
using CropRecordsClientDB;
using System.IO;

namespace CropRecordsClientDB.YieldPotentialProgram.FarmSummaryImages
{

    public class FarmSummaryImage : BaseRow, IFarmSummaryImage, ISummaryImageViewModel
    {
        #region Properties
        /// <summary>
        /// Primary key; Guid.Empty marks an object never saved, and SaveObject assigns a fresh Guid
        /// in that case.
        /// </summary>
        public Guid FarmSummaryImageId { get; set; } = Guid.Empty;
        public Guid FarmId { get; set; } = Guid.Empty;
        public int CropYear { get; set; } = 0;
        public string SummaryImageType { get; set; } = "";
        public string SummaryImageName { get; set; } = "";
        public string SourceDataHash { get; set; } = "";
        public string SourceDataHashMethod { get; set; } = "";
        public Guid SummaryImageFileReferenceId { get; set; } = Guid.Empty;
        /// <summary>
        /// Defaults to the UTC time the object was built; Clear resets it to the current time
        /// rather than to zero.
        /// </summary>
        public long ImageDateTicks { get; set; } = DateTime.UtcNow.Ticks;
        public bool ShowOnReport { get; set; }
        public override Guid RowID()
        {
            return FarmSummaryImageId;
        }
        /// <summary>
        /// The getter builds a new FileReference from DBInfo on every read, while the setter only
        /// copies the id; a null value makes the setter throw.
        /// </summary>
        public IFileReference SummaryImageFileReference
        {
            get
            {
                return new FileReference(DBInfo, SummaryImageFileReferenceId);
            }
            set
            {
                SummaryImageFileReferenceId = value.FileReferenceID;
            }
        }
        public string Description { get; set; } = "";

        #endregion Properties

        #region Contructors
        public FarmSummaryImage(DBInfo dbinfo)
        {
            Init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// If no row matches, the object ends up cleared but still holding id, so a later Save
        /// inserts under that id.
        /// </summary>
        public FarmSummaryImage(DBInfo dbinfo, Guid id)
        {
            Init();
            DBInfo = dbinfo;
            Load(id);
        }
        void Init()
        {
            TableName = "farmsummaryimages";
            ObjectName = "farmsummaryimage";
        }
        #endregion Contructors

        #region Load/Clear/Save/LoadFromDataRow
        public bool Reload()
        {
            return Load(FarmSummaryImageId);
        }
        /// <summary>
        /// Returns true only when a row was found and mapped. An empty id skips the query, and the
        /// object is cleared with its id left empty.
        /// </summary>
        public bool Load(Guid farmSummaryImageIdToLoad)
        {
            bool retval = false;
            if (farmSummaryImageIdToLoad != Guid.Empty)
            {
                // The Type object itself is the lock, so any code locking typeof(DatabaseLocker)
                // is serialized with these reads and writes.
                lock (typeof(DatabaseLocker))
                {
                    string selectStatement = "SELECT farmsummaryimageid, farmid, cropyear, summaryimagetype, summaryimagename, sourcedatahash, sourcedatahashmethod, summaryimagefilereferenceid, imagedateticks, showonreport, description, deleted FROM farmsummaryimages WHERE farmsummaryimageid = @farmsummaryimageid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(selectStatement, conn))
                        {
                            conn.Open();
                            cmd.Parameters.AddWithValue("@farmsummaryimageid", farmSummaryImageIdToLoad);
                            using (var adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                adapter.Fill(dt);
                                // farmsummaryimageid is the primary key, so at most one row can
                                // match.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    retval = LoadFromDataRow(dt.Rows[0]);
                                }
                            }
                            conn.Close();
                        }
                    }
                }
            }
            if (!retval)
            {
                Clear();
                FarmSummaryImageId = farmSummaryImageIdToLoad; //Set the row just as precaution!
            }
            return retval;
        }
        /// <summary>
        /// The casts follow how SQLite returns values: INTEGER columns arrive as long, so CropYear
        /// is narrowed from long and the 0/1 flags are compared with 1. A DBNull in any column
        /// makes its cast throw.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr1)
        {
            FarmSummaryImageId = (Guid)dr1["farmsummaryimageid"];
            FarmId = (Guid)dr1["farmid"];
            CropYear = (int)(long)dr1["cropyear"];
            SummaryImageType = (string)dr1["summaryimagetype"];
            SummaryImageName = (string)dr1["summaryimagename"];
            SourceDataHash = (string)dr1["sourcedatahash"];
            SourceDataHashMethod = (string)dr1["sourcedatahashmethod"];
            SummaryImageFileReferenceId = (Guid)dr1["summaryimagefilereferenceid"];
            ImageDateTicks = (long)dr1["imagedateticks"];
            ShowOnReport = (long)dr1["showonreport"] == 1;
            Description = (string)dr1["description"];
            Deleted = (long)dr1["deleted"] == 1;
            ExistsInDatabase = true;

            return true;
        }

        /// <summary>
        /// Resets every column property except Deleted, and leaves ExistsInDatabase as it was;
        /// Delete sets Deleted itself after calling this.
        /// </summary>
        public void Clear()
        {
            FarmSummaryImageId = Guid.Empty;
            FarmId = Guid.Empty;
            CropYear = 0;
            SummaryImageType = "";
            SummaryImageName = "";
            SourceDataHash = "";
            SourceDataHashMethod = "";
            SummaryImageFileReferenceId = Guid.Empty;
            ImageDateTicks = DateTime.UtcNow.Ticks;
            ShowOnReport = false;
            Description = "";
        }
        /// <summary>
        /// Writes the row without calling NewRevision, unlike Save().
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// The existence check decides the write. Example: a new object with an empty id gets a
        /// Guid here, the SELECT finds nothing, and InsertNew runs.
        /// </summary>
        private void SaveObject(bool addRevision)
        {
            if (FarmSummaryImageId == Guid.Empty)
            {
                FarmSummaryImageId = Guid.NewGuid(); //Create a new Guid
            }
            bool exists = false;
            lock (typeof(DatabaseLocker))
            {
                string selectStatement = "SELECT farmsummaryimageid FROM farmsummaryimages WHERE farmsummaryimageid = @farmsummaryimageid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(selectStatement, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@farmsummaryimageid", FarmSummaryImageId);
                        using (var adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            adapter.Fill(dt);
                            exists = dt != null && dt.Rows.Count > 0;
                        }
                        conn.Close();
                    }
                }
            }
            if (exists)
            {
                UpdateSaved(addRevision);
            }
            else
            {
                InsertNew(addRevision);
            }
        }
        /// <summary>
        /// NewRevision runs before the UPDATE and outside the lock. ExistsInDatabase becomes false
        /// when no row matched, yet the Update event is still raised.
        /// </summary>
        private void UpdateSaved(bool addRevision)
        {
            if (addRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                bool exists = false;
                string saveCmd = "UPDATE farmsummaryimages SET farmid=@farmid,cropyear=@cropyear,summaryimagetype=@summaryimagetype,summaryimagename=@summaryimagename,sourcedatahash=@sourcedatahash,sourcedatahashmethod=@sourcedatahashmethod,summaryimagefilereferenceid=@summaryimagefilereferenceid,imagedateticks=@imagedateticks,showonreport=@showonreport,description=@description,deleted=@deleted WHERE farmsummaryimageid=@farmsummaryimageid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(saveCmd, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmsummaryimageid", FarmSummaryImageId);
                        cmd.Parameters.AddWithValue("@farmid", FarmId);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);
                        cmd.Parameters.AddWithValue("@summaryimagetype", SummaryImageType);
                        cmd.Parameters.AddWithValue("@summaryimagename", SummaryImageName);
                        cmd.Parameters.AddWithValue("@sourcedatahash", SourceDataHash);
                        cmd.Parameters.AddWithValue("@sourcedatahashmethod", SourceDataHashMethod);
                        cmd.Parameters.AddWithValue("@summaryimagefilereferenceid", SummaryImageFileReferenceId);
                        cmd.Parameters.AddWithValue("@imagedateticks", ImageDateTicks);
                        cmd.Parameters.AddWithValue("@showonreport", ShowOnReport ? 1 : 0);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@deleted", Deleted ? 1 : 0);


                        conn.Open();
                        exists = cmd.ExecuteNonQuery() > 0;
                        conn.Close();
                    }
                }
                ExistsInDatabase = exists;
                if (DBInfo.CREventSource != null)
                {

                    DBInfo.CREventSource.FarmSummaryImage_Changed(FarmId,FarmSummaryImageId, CREventTypeVerb.Update);
                }
            }
        }
        /// <summary>
        /// Binds the same parameter set as UpdateSaved. An id already in the table breaks the
        /// primary key constraint and the exception propagates, since nothing here catches it.
        /// </summary>
        private void InsertNew(bool addRevision)
        {
            if (addRevision)
            {
                NewRevision();
            }
            bool exists = false;
            DateTime timestamp = System.DateTime.Now.ToUniversalTime();
            lock (typeof(DatabaseLocker))
            {
                string saveCmd = "INSERT INTO farmsummaryimages (farmsummaryimageid,farmid,cropyear,summaryimagetype,summaryimagename,sourcedatahash,sourcedatahashmethod,summaryimagefilereferenceid,imagedateticks,showonreport,description,deleted) VALUES (@farmsummaryimageid,@farmid,@cropyear,@summaryimagetype,@summaryimagename,@sourcedatahash,@sourcedatahashmethod,@summaryimagefilereferenceid,@imagedateticks,@showonreport,@description,@deleted);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(saveCmd, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmsummaryimageid", FarmSummaryImageId);
                        cmd.Parameters.AddWithValue("@farmid", FarmId);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);
                        cmd.Parameters.AddWithValue("@summaryimagetype", SummaryImageType);
                        cmd.Parameters.AddWithValue("@summaryimagename", SummaryImageName);
                        cmd.Parameters.AddWithValue("@sourcedatahash", SourceDataHash);
                        cmd.Parameters.AddWithValue("@sourcedatahashmethod", SourceDataHashMethod);
                        cmd.Parameters.AddWithValue("@summaryimagefilereferenceid", SummaryImageFileReferenceId);
                        cmd.Parameters.AddWithValue("@imagedateticks", ImageDateTicks);
                        cmd.Parameters.AddWithValue("@showonreport", ShowOnReport ? 1 : 0);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@deleted", Deleted ? 1 : 0);


                        conn.Open();
                        exists = cmd.ExecuteNonQuery() > 0;
                        conn.Close();
                    }
                }
                ExistsInDatabase = exists;
                if (DBInfo.CREventSource != null)
                {

                    DBInfo.CREventSource.FarmSummaryImage_Changed(FarmId,FarmSummaryImageId, CREventTypeVerb.Create);
                }
            }
        }

        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Soft delete: the row stays with deleted = 1. The Destroy event is raised before Clear so
        /// it still carries the real FarmId and id; after Clear the object no longer refers to the
        /// row, and Deleted reports whether the UPDATE touched one.
        /// </summary>
        public void Delete(bool addRevision)
        {
            if (addRevision)
            {
                NewDeletedRevision();
            }
            bool deleted = false;
            lock (typeof(DatabaseLocker))
            {
                string deleteCmd = "UPDATE farmsummaryimages SET deleted = 1 WHERE farmsummaryimageid = @farmsummaryimageid";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(deleteCmd, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmsummaryimageid", FarmSummaryImageId);
                        conn.Open();
                        deleted = cmd.ExecuteNonQuery() > 0;
                        conn.Close();
                    }
                }
            }
            if (DBInfo.CREventSource != null)
            {

                DBInfo.CREventSource.FarmSummaryImage_Changed(FarmId, FarmSummaryImageId, CREventTypeVerb.Destroy);
            }

            Clear();
            Deleted = deleted;
        }
        /// <summary>
        /// Returns false and saves nothing when the file is missing; otherwise it stores the file
        /// as a new file reference, points this row at it and saves with a revision.
        /// </summary>
        public bool SetFilePathAndSave(string filePath)
        {
            FileInfo pf = new FileInfo(filePath);
            if (!pf.Exists) return false;

            FileReference photoFileReference = FileReference_Manager.CreateFromBitmap2(DBInfo, filePath);
            SummaryImageFileReferenceId = photoFileReference.FileReferenceID;

            Save();
            return true;
        }
        #endregion Load/Clear/Save/LoadFromDataRow
        #region ISummaryImageViewModel
        public void SaveSummaryImage()
        {
             Save();
        }

        /// <summary>
        /// Path lookup is delegated to the static helper on IFarmSummaryImagesManager.
        /// </summary>
        public string GetSummaryImagePath()
        {
            return IFarmSummaryImagesManager.GetImagePathFromFarmSummaryImage(this);
        }

        public string GetSummaryImageName()
        { 
            return SummaryImageName;
        }

        public void SetSummaryImageFilePathAndSave(string filePath)
        { 
            SetFilePathAndSave(filePath);
        }

        public string GetDescription()
        {
            return Description;
        }

        /// <summary>
        /// Only assigns and returns the value; nothing reaches the database until a Save call.
        /// </summary>
        public string SetDescription(string description)
        { 
            return Description = description;
        }

        public Guid GetSummaryImageFileReferenceId()
        { 
            return SummaryImageFileReferenceId;
        }

        /// <summary>
        /// Like SetDescription, changes only the in-memory id; the reference is not checked and
        /// nothing is saved.
        /// </summary>
        public Guid SetSummaryImageFileReferenceId(Guid summaryImageFileReferenceId)
        { 
            return SummaryImageFileReferenceId = summaryImageFileReferenceId;
        }

        #endregion ISummaryImageViewModel IFarmSummaryImage
    }
}
