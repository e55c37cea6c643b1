/*
 * Maps one row of the companyfarmresponsibilitynotes table to an object that can load itself by
 * ID, save itself by update or insert, and soft-delete itself by setting the deleted column to 1.
 * Every database step opens its own SQLite connection inside a lock on the DatabaseLocker type, so
 * such steps from different threads in the process run one at a time. Save first queries whether
 * the ID already has a row, then takes the update or insert path, optionally adding a revision
 * before the write. After each write a change event carrying the ID, company, farm, season and
 * note is raised, but only if DBInfo has an event source.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class CompanyFarmResponsibilityNote : BaseRow, ICompanyFarmResponsibilityNote
	{
		#region ---------- Member Variables ----------

		/// <summary>
		/// Overrides the base method to return this table's primary key.
		/// </summary>
		public override Guid RowID()
        {
            return CompanyFarmResponsibilityNoteID;
        }

		// Primary Key --
		public Guid CompanyFarmResponsibilityNoteID { get; set; }= Guid.Empty;

		// Columns --
		public Guid CompanyID { get; set; } = Guid.Empty;
		public Guid FarmID { get; set; } = Guid.Empty;
		public string Season { get; set; } = "";
		public string Note { get; set; } = "";

		#endregion

		#region ---------- References To Other Tables ----------

		/// <summary>
		/// Each get constructs a new Company from DBInfo and the stored CompanyID, so repeated
		/// reads return distinct objects; setting null is ignored and leaves CompanyID unchanged.
		/// </summary>
		public Company Company
        {
            get
            {
                return new Company(DBInfo, CompanyID);
            }
            set
            {
                if (value != null)
                {
                    CompanyID = value.CompanyID;
                }
            }
        }

		/// <summary>
		/// Same pattern as Company: a new Farm_Desktop on every get, and a null set leaves FarmID
		/// as it was.
		/// </summary>
		public Farm_Desktop Farm
        {
            get
            {
                return new Farm_Desktop(DBInfo, FarmID);
            }
            set
            {
                if (value != null)
                {
                    FarmID = value.FarmID;
                }
            }
        }

		#endregion

		#region ---------- Constructors ----------

		/// <summary>
		/// Builds an empty object with its table and object names set; nothing is read from the
		/// database until Load is called.
		/// </summary>
		public CompanyFarmResponsibilityNote(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

		/// <summary>
		/// Loads at once; if no row matches, the fields are cleared but the given ID is kept, so a
		/// later Save inserts a new row under that ID.
		/// </summary>
		public CompanyFarmResponsibilityNote(DBInfo dbinfo, Guid CompanyFarmResponsibilityNoteID)
        {
            init();
            DBInfo = dbinfo;
			Load(CompanyFarmResponsibilityNoteID);
        }

		private void init()
        {
            TableName = "companyfarmresponsibilitynotes";
            ObjectName = "companyfarmresponsibilitynote";
        }

		#endregion

		#region ---------- Load ----------

		/// <summary>
		/// Re-reads the current ID; when that ID is empty no query runs and the object is cleared.
		/// </summary>
		public bool Reload()
		{
			return Load(this.CompanyFarmResponsibilityNoteID);
		}

		/// <summary>
		/// Returns true only when a row with this ID exists; rows flagged deleted are loaded too,
		/// with Deleted set from the column.
		/// </summary>
		public bool Load(Guid CompanyFarmResponsibilityNoteIDToLoad)
		{
			bool DataLoaded = false;

			// An empty Guid skips the query and falls through to the clearing step below.
			if (CompanyFarmResponsibilityNoteIDToLoad != Guid.Empty)
			{
				string sql = "SELECT * FROM companyfarmresponsibilitynotes WHERE companyfarmresponsibilitynoteid=@companyfarmresponsibilitynoteid";

				lock (typeof(DatabaseLocker))
				{
					using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						cn.Open();
						using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
						{
							cmd.Parameters.AddWithValue("@companyfarmresponsibilitynoteid", CompanyFarmResponsibilityNoteIDToLoad);
							using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								DataTable dt = new DataTable();
								da.Fill(dt);
								if ((dt != null) && (dt.Rows.Count > 0))
								{
									DataRow row = dt.Rows[0];

									//Load in the new values.
									this.CompanyFarmResponsibilityNoteID = CompanyFarmResponsibilityNoteIDToLoad;
									// Guids are rebuilt from the column's string form, so the
									// value must be text that the Guid constructor can parse,
									// otherwise it throws.
									this.CompanyID = new Guid(row["companyid"].ToString());
									this.FarmID = new Guid(row["farmid"].ToString());
									this.Season = row["season"].ToString();
									this.Note = row["note"].ToString();
									// The deleted column is unboxed straight to long, so it must
									// hold an integer; any nonzero value counts as deleted.
									long Deleted = (long)row["deleted"];
                                    this.Deleted = (Deleted != 0);
									this.ExistsInDatabase = true;
									DataLoaded = true;
								}
							}
						}
						cn.Close();
					}
				}
			}

			// On a miss the fields reset and the requested ID is put back: Load(x) for a missing x
			// leaves ID x with empty company, farm, season and note.
			if (!DataLoaded)
			{
				ClearObject();
				this.CompanyFarmResponsibilityNoteID = CompanyFarmResponsibilityNoteIDToLoad;
			}

			return DataLoaded;
		}

		/// <summary>
		/// Resets every stored field, the ID included, to empty defaults; ExistsInDatabase is left
		/// as it was.
		/// </summary>
		private void ClearObject()
		{
			this.CompanyFarmResponsibilityNoteID = Guid.Empty;
			this.CompanyID = Guid.Empty;
			this.FarmID = Guid.Empty;
			this.Season = "";
			this.Note = "";
            this.Deleted = false;
		}

		#endregion

		#region ---------- Save ----------

		/// <summary>
		/// Saves with AddRevision false, so no local revision is created; the revision argument is
		/// not read here.
		/// </summary>
		public void Save(Revision revision)
        {
            SaveObject(false, Guid.Empty);
        }

        /// <summary>
        /// Same as Save(Guid.Empty): saves with a new revision and no source screen.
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
        /// An empty ID gets a fresh Guid first, so a new object receives its key on its first save.
        /// The existence query then picks the path: an ID already in the table goes to UpdateSaved,
        /// any other to InsertNew.
        /// </summary>
        private void SaveObject(bool AddRevision, Guid sourceScreen)
        {
            if (CompanyFarmResponsibilityNoteID == Guid.Empty)
            {
                CompanyFarmResponsibilityNoteID = Guid.NewGuid();
            }

            bool Exists = false;

            lock (typeof(DatabaseLocker))
            {
                string sql = "Select companyfarmresponsibilitynoteid From companyfarmresponsibilitynotes WHERE companyfarmresponsibilitynoteid = @companyfarmresponsibilitynoteid";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@companyfarmresponsibilitynoteid", CompanyFarmResponsibilityNoteID);
                        using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                Exists = true;
                            }
                        }
                    }
                    cn.Close();
                }
            }

            if (Exists)
            {
                UpdateSaved(AddRevision, sourceScreen);
            }
            else
            {
                InsertNew(AddRevision, sourceScreen);
            }
        }

		/// <summary>
		/// NewRevision runs before the write and outside the database lock; the event raised
		/// afterwards uses the Update verb.
		/// </summary>
		private void UpdateSaved(bool AddRevision, Guid sourceScreen)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
                string sql = "UPDATE companyfarmresponsibilitynotes SET companyid=@companyid,farmid=@farmid,season=@season,note=@note,deleted=@deleted WHERE companyfarmresponsibilitynoteid=@companyfarmresponsibilitynoteid;";

				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
					{
						cmd.Parameters.AddWithValue("@companyid", CompanyID);
						cmd.Parameters.AddWithValue("@farmid", FarmID);
						cmd.Parameters.AddWithValue("@season", Season);
						cmd.Parameters.AddWithValue("@note", Note);
						cmd.Parameters.AddWithValue("@companyfarmresponsibilitynoteid", CompanyFarmResponsibilityNoteID);
                        // The boolean is stored as 1 or 0, matching how Load reads it back.
                        long Deleted = (this.Deleted == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", Deleted);
                        cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				this.ExistsInDatabase = true;

                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.CompanyFarmResponsibilityNote_Changed(this.CompanyFarmResponsibilityNoteID, CompanyID, FarmID, Season, Note, sourceScreen, CREventTypeVerb.Update); }
			}
		}

		/// <summary>
		/// Mirrors UpdateSaved but writes all six columns with INSERT and raises the event with the
		/// Create verb.
		/// </summary>
		private void InsertNew(bool AddRevision, Guid sourceScreen)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
                string sql = "INSERT INTO companyfarmresponsibilitynotes (companyfarmresponsibilitynoteid,deleted,companyid,farmid,season,note) VALUES (@companyfarmresponsibilitynoteid,@deleted,@companyid,@farmid,@season,@note);";


                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
					{
						cmd.Parameters.AddWithValue("@companyfarmresponsibilitynoteid", CompanyFarmResponsibilityNoteID);
						cmd.Parameters.AddWithValue("@companyid", CompanyID);
						cmd.Parameters.AddWithValue("@farmid", FarmID);
						cmd.Parameters.AddWithValue("@season", Season);
						cmd.Parameters.AddWithValue("@note", Note);
						long Deleted = (this.Deleted == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", Deleted);
                        cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				this.ExistsInDatabase = true;

                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.CompanyFarmResponsibilityNote_Changed(this.CompanyFarmResponsibilityNoteID, CompanyID, FarmID, Season, Note, sourceScreen, CREventTypeVerb.Create); }
			}
		}

        #endregion

        #region ---------- Delete ----------

        /// <summary>
        /// Soft-deletes with a revision.
        /// </summary>
        public void Delete(Guid sourceScreen)
		{
            Delete(true, sourceScreen);
		}

		public void Delete(bool AddRevision, Guid sourceScreen)
		{
			//Add a revision
			if (AddRevision)
			{
				NewDeletedRevision();
			}

            // Values are captured before ClearObject wipes them, so the Destroy event still
            // reports what was deleted.
            Guid olduniqueid = CompanyFarmResponsibilityNoteID;
            Guid oldCompanyID = this.CompanyID;
            Guid oldFarmID = this.FarmID;
            string oldSeason = this.Season;
            string oldNote = this.Note;

            //Update the main table
            lock (typeof(DatabaseLocker))
			{
				// The row is kept and only flagged, so Load still finds it while the manager
				// lookup, which filters on deleted = 0, does not.
				string sql = "Update companyfarmresponsibilitynotes set deleted = 1 WHERE companyfarmresponsibilitynoteid=@companyfarmresponsibilitynoteid";

				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
					{
						cn.Open();
						cmd.Parameters.AddWithValue("@companyfarmresponsibilitynoteid", CompanyFarmResponsibilityNoteID);
						cmd.ExecuteNonQuery();

						//Clear from object
						ClearObject();
					}
					cn.Close();
				}
			}

			//Set the isDeleted flag
			this.Deleted = true;

            // After this call the object holds an empty ID with Deleted true, so a later Save
            // would generate a new Guid and insert a separate row.
            if (DBInfo.CREventSource != null) { DBInfo.CREventSource.CompanyFarmResponsibilityNote_Changed(olduniqueid, oldCompanyID, oldFarmID, oldSeason, oldNote, sourceScreen, CREventTypeVerb.Destroy); }
        }
        #endregion


    }
}
