/*
 * Maps one row of generalfarmreportfiles, which links a general farm report to a file reference,
 * onto an object that can load, save and soft-delete itself. Save looks the ID up on one
 * connection and, while that connection is still open, calls UpdateSaved or InsertNew, and each of
 * those opens its own connection to write. Errors are handled unevenly: Load, UpdateSaved,
 * InsertNew and Delete log and return false, while SaveObject logs and rethrows anything raised by
 * its own lookup.
 */
using CropRecordsPCL.Models;
using NLog;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	public class GeneralFarmReportFile : BaseRow, IGeneralFarmReportFile
	{
        /// <summary>
        /// Primary key; Guid.Empty marks an unsaved link, and SaveObject assigns a new Guid for it.
        /// </summary>
        private Guid _GeneralFarmReportFileID = System.Guid.Empty;
        private Guid _GeneralFarmReportID = System.Guid.Empty;
        private Guid _FileReferenceID = System.Guid.Empty;

		public override Guid RowID()
		{
		    return _GeneralFarmReportFileID;
		}

		public Guid GeneralFarmReportFileID
		{
			 get
			 {
				 return _GeneralFarmReportFileID;
			 }
			 set
			 {
				 _GeneralFarmReportFileID  = value;
			 }
		}
		public Guid GeneralFarmReportID
		{
			 get
			 {
				 return _GeneralFarmReportID;
			 }
			 set
			 {
				 _GeneralFarmReportID  = value;
			 }
		}
		public Guid FileReferenceID
		{
			 get
			 {
				 return _FileReferenceID;
			 }
			 set
			 {
				 _FileReferenceID  = value; 
			 }
		}
		/// <summary>
		/// The getter builds a new FileReference from the stored ID on each access; the setter
		/// reads value.FileReferenceID directly, so value must not be null.
		/// </summary>
		public FileReference FileReference
		{
			 get
			 {
				 return new FileReference(this.DBInfo, _FileReferenceID); 
			 }
			 set
			 {
				 _FileReferenceID = value.FileReferenceID;
			 }
		}

        /// <summary>
        /// Per-instance logger used by every catch block in this class.
        /// </summary>
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public GeneralFarmReportFile(DBInfo dbinfo) { init();   this.DBInfo = dbinfo; }
        /// <summary>
        /// Loads at construction; unlike GeneralFarmReport, a miss also clears the ID, leaving
        /// Guid.Empty.
        /// </summary>
        public GeneralFarmReportFile(DBInfo dbinfo, Guid GeneralFarmReportFileID) { init();   this.DBInfo = dbinfo; Load(GeneralFarmReportFileID); }
		
		private void init()
		{
			TableName = "generalfarmreportfiles";
			ObjectName = "generalfarmreportfile";
		}
        public bool Load(Guid GeneralFarmReportFileIDToLoad)
        {
            // The ID is set first so it is kept when the row loads; Clear replaces it with
            // Guid.Empty on a miss.
            GeneralFarmReportFileID = GeneralFarmReportFileIDToLoad;
            bool IsSuccessful = false;

            try
            {
                if (GeneralFarmReportFileIDToLoad != System.Guid.Empty)
                {
                    var SelectQuery = "SELECT * FROM generalfarmreportfiles WHERE generalfarmreportfileid=@generalfarmreportfileid";

                    using (SQLiteConnection con = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (var cmd = new SQLiteCommand(SelectQuery, con))
                        {
                            cmd.Parameters.AddWithValue("@generalfarmreportfileid", GeneralFarmReportFileIDToLoad);
                            using (var dt = new DataTable())
                            {
                                using (var da = new SQLiteDataAdapter(cmd))
                                {
                                    da.Fill(dt);

                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow dr = dt.Rows[0];

                                        // The GUID columns are cast directly, so the provider must
                                        // return them as System.Guid values; any other type throws
                                        // InvalidCastException, which the catch below logs.
                                        _GeneralFarmReportID = (Guid)dr["generalfarmreportid"];
                                        _FileReferenceID = (Guid)dr["filereferenceid"];
                                        // deleted is read as a 64-bit integer, and any nonzero
                                        // value means deleted.
                                        var deletedInt = ((long)dr["deleted"]);
                                        Deleted = (deletedInt == 0 ? false : true);

                                        IsSuccessful = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        con.Close();
                    }
                }

                //Didn't load the row, so clear everything
                if (!IsSuccessful)
                {
                    // Clear also sets ExistsInDatabase to false, so a following Save gives the
                    // link a new ID and inserts a fresh row.
                    Clear();
                }

            }
            catch (Exception e)
            {
                // An exception skips Clear, so any fields set before the failure stay in place,
                // and false is returned.
                logger.Error(e.ToString());
            }

            return IsSuccessful;
        }

        /// <summary>
        /// Resets every field to new-object defaults, including the ID and ExistsInDatabase.
        /// </summary>
        private void Clear()
        {
            _GeneralFarmReportFileID = System.Guid.Empty;
            _GeneralFarmReportID = System.Guid.Empty;
            _FileReferenceID = System.Guid.Empty;
            Deleted = false;
            ExistsInDatabase = false;
        }
		/// <summary>
		/// Saves without calling NewRevision; the result comes from UpdateSaved or InsertNew.
		/// </summary>
		public bool Save(Revision revision)
        {
            return SaveObject(false);
        }
        /// <summary>
        /// Saves with AddRevision true, so NewRevision is called before the write.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }
        /// <summary>
        /// Example: a new link with Guid.Empty gets a fresh Guid, the SELECT returns no rows, and
        /// InsertNew writes it. A loaded link finds its row and goes to UpdateSaved.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool IsSuccessful = false;

            try
            {
                if (_GeneralFarmReportFileID == Guid.Empty)
                {
                    _GeneralFarmReportFileID = Guid.NewGuid();
                }

                bool ExistsInDB = false;
                    string SelectQuery = "Select generalfarmreportfileid From generalfarmreportfiles WHERE generalfarmreportfileid=@generalfarmreportfileid";

                    using (SQLiteConnection con = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (var cmd = new SQLiteCommand(SelectQuery, con))
                        {
                            cmd.Parameters.AddWithValue("@generalfarmreportfileid", _GeneralFarmReportFileID);
                            using (var dt = new DataTable())
                            {
                                using (var da = new SQLiteDataAdapter(cmd))
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        ExistsInDB = true;
                                    }

                                    // The write runs while this connection is still open, and
                                    // UpdateSaved and InsertNew each open a second connection of
                                    // their own.
                                    if (ExistsInDB)
                                    {
                                        IsSuccessful = UpdateSaved(AddRevision);
                                    }
                                    else
                                    {
                                       IsSuccessful = InsertNew(AddRevision);
                                    }
                                    
                                }
                            }
                        }
                        con.Close();
                    }

                

            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
                IsSuccessful = false;
                // Lookup failures are logged and rethrown, so Save returns false only when the
                // update or insert itself fails.
                throw;
            }
            return IsSuccessful;

        }
        private bool UpdateSaved(bool AddRevision)
        {
            bool IsSuccessful = false;

            try
            {
                // NewRevision is inside the try, so an exception from it is logged and returns
                // false without writing.
                if(AddRevision) NewRevision();

                    var UpdateQuery = "UPDATE generalfarmreportfiles SET generalfarmreportid=@generalfarmreportid,filereferenceid=@filereferenceid,deleted=@deleted" +
                        "  WHERE generalfarmreportfileid=@generalfarmreportfileid;";

                    using (SQLiteConnection con = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (var cmd = new SQLiteCommand(UpdateQuery, con))
                        {
                            cmd.Parameters.AddWithValue("@generalfarmreportid", _GeneralFarmReportID);
                            cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
                            long tempDeleted = (Deleted ? 1 : 0);
                            cmd.Parameters.AddWithValue("@deleted", tempDeleted);
                            // Parameters are bound by name, so the order of these AddWithValue
                            // calls does not matter.
                            cmd.Parameters.AddWithValue("@generalfarmreportfileid", _GeneralFarmReportFileID);
                            cmd.ExecuteNonQuery();
                        }
                        con.Close();
                    }

                ExistsInDatabase = true;
                IsSuccessful = true;
            }
            catch (Exception e)
            {
                logger.Error("GeneralFarmReportFile UpdateSaved Failed: " + e.ToString());
                IsSuccessful = false;
            }
            return IsSuccessful;
        }
        private bool InsertNew(bool AddRevision)
        {
            bool IsSuccessful = false;

            try
            {
                // As in UpdateSaved, NewRevision comes first, and an exception from it skips the
                // insert.
                if(AddRevision) NewRevision();

                    var InsertQuery = "INSERT INTO generalfarmreportfiles (generalfarmreportfileid,deleted,filereferenceid,generalfarmreportid) " +
                                            "VALUES (@generalfarmreportfileid,@deleted,@filereferenceid,@generalfarmreportid);";

                    using (SQLiteConnection con = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (var cmd = new SQLiteCommand(InsertQuery, con))
                        {
                            cmd.Parameters.AddWithValue("@generalfarmreportid", _GeneralFarmReportID);
                            cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
                            long tempDeleted = (Deleted ? 1 : 0);
                            cmd.Parameters.AddWithValue("@deleted", tempDeleted);
                            cmd.Parameters.AddWithValue("@generalfarmreportfileid", _GeneralFarmReportFileID);
                            cmd.ExecuteNonQuery();
                        }
                        con.Close();
                    }


                // ExistsInDatabase is set only after ExecuteNonQuery returns, so a failed insert
                // leaves it unchanged.
                ExistsInDatabase = true;
                IsSuccessful = true;
            }
            catch (Exception e)
            {
                logger.Error("GeneralFarmReportFile InsertNew Failed:" + e.ToString());
                IsSuccessful = false;
            }
            return IsSuccessful;
        }
        /// <summary>
        /// Soft-deletes with NewDeletedRevision called first, and returns false if anything throws.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }

        public bool Delete(bool AddRevision)
        {
            bool IsSuccessful = false;

            try
            {
                if(AddRevision) NewDeletedRevision();
                    // The row is only flagged with deleted=1, and the in-memory fields are kept,
                    // unlike GeneralFarmReport.Delete, which clears them.
                    var q = "Update generalfarmreportfiles set deleted=1 WHERE generalfarmreportfileid=@generalfarmreportfileid";

                    using (SQLiteConnection con = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (var cmd = new SQLiteCommand(q, con))
                        {
                            cmd.Parameters.AddWithValue("@generalfarmreportfileid",_GeneralFarmReportFileID);
                            cmd.ExecuteNonQuery();
                        }
                        con.Close();
                    }

                    // Deleted is set only after the UPDATE has run without throwing.
                    Deleted = true;
                    IsSuccessful = true;
            }
            catch (Exception e)
            {
                logger.Error("GeneralFarmReportFile Delete Failed: " + e.ToString());
                IsSuccessful = false;
            }

            return IsSuccessful;
        }
    }
}
