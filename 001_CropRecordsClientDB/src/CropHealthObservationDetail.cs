/*
 * Maps one row of the crophealthobservationdetails SQLite table to an object and back. The
 * constructor that takes an ID loads the row at once. Load, Save and Delete each open their own
 * connection inside a lock on the DatabaseLocker type. Save first queries for the ID, creating a
 * new ID when none is set, and then runs an UPDATE or an INSERT; Delete only sets deleted = 1.
 * After each write, a change event tagged Create, Update or Destroy goes to DBInfo.CREventSource
 * when one is set.
 */
using System;
using System.Data;
using System.Data.SQLite;
using NLog;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
	public class CropHealthObservationDetail : BaseRow,ICropHealthObservationDetail
    {
        /// <summary>
        /// Gives BaseRow the row key, which is the same value as CropHealthObservationDetailID.
        /// </summary>
        public override Guid RowID() {
            return CropHealthObservationDetailID;
        }


        public Guid CropHealthObservationDetailID { get; set; } = Guid.Empty; 
        public Guid WeedObservationID { get; set; } = Guid.Empty;
        /// <summary>
        /// Defaults to the UTC time of construction. It is stored as DateTime ticks, so a round
        /// trip through the database keeps full precision, and Load sets the kind to UTC.
        /// </summary>
        public DateTime DateCreated { get; set; } = System.DateTime.UtcNow;
        public String Severity { get; set; } = "";
        public String Distribution { get; set; } = "";
        public String CropHealthName { get; set; } = "";
        
        /// <summary>
        /// Builds an unsaved object bound to the given database; no query runs until Load or Save.
        /// </summary>
        public CropHealthObservationDetail(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Binds to the database and loads the row at once. If the ID is missing or empty, the
        /// object is cleared but keeps that ID, so a later Save inserts a row under it.
        /// </summary>
        public CropHealthObservationDetail(DBInfo dbinfo, Guid CropHealthObservationDetailID)
        {
            init();
            DBInfo = dbinfo;
            Load(CropHealthObservationDetailID);
        }

        /// <summary>
        /// Sets the table and object names held on BaseRow; both constructors call this first.
        /// </summary>
        private void init()
        {
            TableName = "crophealthobservationdetails";
			ObjectName = "crophealthobservationdetail";
		}


        /// <summary>
        /// Returns true only when a row with this ID exists, and an empty ID skips the query. The
        /// ID is assigned before anything else, so it holds on every path. Columns are cast
        /// directly, so a NULL or differently typed value throws, and nothing is caught here.
        /// </summary>
        public Boolean Load(Guid CropHealthObservationDetailIDToLoad)
        {
            CropHealthObservationDetailID = CropHealthObservationDetailIDToLoad;
            Boolean Result = false;
            if (CropHealthObservationDetailIDToLoad != Guid.Empty)
            {
                // Serializes this block with every other block that locks the DatabaseLocker type,
                // including the saves and deletes below.
                lock (typeof(DatabaseLocker))
                {
                    String query = "SELECT * FROM crophealthobservationdetails WHERE crophealthobservationdetailid=@crophealthobservationdetailid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                        {
                            cmd.Parameters.AddWithValue("@crophealthobservationdetailid", CropHealthObservationDetailIDToLoad);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd,TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow row = dt.Rows[0];
                                    WeedObservationID = (Guid)row["weedobservationid"];
                                    // The column holds DateTime.Ticks in 100-nanosecond units, so
                                    // a stored 10,000,000 means one second past DateTime.MinValue.
                                    DateCreated = new System.DateTime((Int64)row["datecreated"], System.DateTimeKind.Utc);
                                    Severity = row["severity"].ToString();
                                    Distribution = row["distribution"].ToString();
                                    CropHealthName = row["crophealthname"].ToString();
                                    Int64 deleted = (Int64)row["deleted"];
                                    // Any nonzero value counts as deleted, so both 1 and 2 give
                                    // true.
                                    Deleted = (deleted == 0) ? false : true; Result = true;
									ExistsInDatabase = true;
								}
                            }
                        }
                        cn.Close();
                    }
                }
            }
            // On a miss, Clear resets every field including the ID, so the requested ID is put
            // back afterwards.
            if (Result == false)
            {
                Clear();
                CropHealthObservationDetailID = CropHealthObservationDetailIDToLoad;
            }
            return Result;
        }

        /// <summary>
        /// Re-reads the current ID, overwriting any unsaved property changes.
        /// </summary>
        public Boolean Reload()
        {
            return Load(CropHealthObservationDetailID);
        }

        /// <summary>
        /// DateCreated is reset to the current UTC time, not to a fixed value.
        /// </summary>
        private void Clear()
        {
            CropHealthObservationDetailID = Guid.Empty;
            WeedObservationID = Guid.Empty;
            DateCreated = System.DateTime.UtcNow;
            Severity = "";
            Distribution = "";
            CropHealthName = "";
            Deleted = false;
        }

        /// <summary>
        /// Writes the row without calling NewRevision, unlike Save().
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Writes the row and calls NewRevision before the write.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// An empty ID gets a new Guid here, so Save on a fresh object both assigns the key and
        /// inserts the row. A row already marked deleted = 1 still matches the SELECT, so saving a
        /// soft-deleted detail updates that row instead of inserting a new one.
        /// </summary>
        private void SaveObject(Boolean AddRevision) {
			if (CropHealthObservationDetailID == Guid.Empty)
			{
				CropHealthObservationDetailID = System.Guid.NewGuid();
			}
			Boolean AlreadyInDB = false;

			lock (typeof(DatabaseLocker))
			{
				String query = "Select crophealthobservationdetailid From crophealthobservationdetails WHERE crophealthobservationdetailid=@crophealthobservationdetailid";
				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
					{
						cn.Open();
						cmd.Parameters.AddWithValue("@crophealthobservationdetailid", CropHealthObservationDetailID);
						using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd,TimingLogger))
						{
							DataTable dt = new DataTable();
							da.Fill(dt);
							if (dt != null && dt.Rows.Count > 0)
							{
								AlreadyInDB = true;
							}
						}
					}
					cn.Close();
				}
			}
			//else save new.

			if (AlreadyInDB)
			{
				UpdateSaved(AddRevision);
			}
			else
			{
				InsertNew(AddRevision);
			}
		}

		/// <summary>
		/// NewRevision runs before the UPDATE. The Update event is raised while the lock is still
		/// held, so handlers run inside it.
		/// </summary>
		private void UpdateSaved(Boolean AddRevision)
		{
			if (AddRevision)
			{
				//add revision
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				String query = "UPDATE crophealthobservationdetails SET weedobservationid=@weedobservationid,datecreated=@datecreated,severity=@severity,distribution=@distribution,crophealthname=@crophealthname,deleted=@deleted " +
					" WHERE crophealthobservationdetailid=@crophealthobservationdetailid;";
				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
					{
						cmd.Parameters.AddWithValue("@weedobservationid", WeedObservationID);
						// Stored as ticks to match the INTEGER column that Load reads back.
						cmd.Parameters.AddWithValue("@datecreated", DateCreated.Ticks);
						cmd.Parameters.AddWithValue("@severity", Severity);
						cmd.Parameters.AddWithValue("@distribution", Distribution);
						cmd.Parameters.AddWithValue("@crophealthname", CropHealthName);
						cmd.Parameters.AddWithValue("@crophealthobservationdetailid", CropHealthObservationDetailID);
						Int64 deleted = (Deleted) ? 1 : 0;
						cmd.Parameters.AddWithValue("@deleted", deleted);
						cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				ExistsInDatabase = true;
				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.CropHealthObservationDetail_Changed(WeedObservationID, CropHealthObservationDetailID, CREventTypeVerb.Update);
				}
			}
		}

		/// <summary>
		/// Follows the same order as UpdateSaved: revision, then INSERT, then a Create event. A
		/// duplicate ID would break the primary key, and SaveObject checks for one before calling
		/// this.
		/// </summary>
		private void InsertNew(Boolean AddRevision)
		{
			if (AddRevision)
			{
				//add revision
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				String query = "INSERT INTO crophealthobservationdetails (crophealthobservationdetailid,deleted,weedobservationid,datecreated,severity,distribution,crophealthname) VALUES" +
								" (@crophealthobservationdetailid,@deleted,@weedobservationid,@datecreated,@severity,@distribution,@crophealthname);";

				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
					{
						cmd.Parameters.AddWithValue("@weedobservationid", WeedObservationID);
						cmd.Parameters.AddWithValue("@datecreated", DateCreated.Ticks);
						cmd.Parameters.AddWithValue("@severity", Severity);
						cmd.Parameters.AddWithValue("@distribution", Distribution);
						cmd.Parameters.AddWithValue("@crophealthname", CropHealthName);

						cmd.Parameters.AddWithValue("@crophealthobservationdetailid", CropHealthObservationDetailID);
						Int64 deleted = (Deleted) ? 1 : 0;
						cmd.Parameters.AddWithValue("@deleted", deleted);
						cmd.ExecuteNonQuery();
					}

					cn.Close();
				}
				ExistsInDatabase = true;
				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.CropHealthObservationDetail_Changed(WeedObservationID, CropHealthObservationDetailID, CREventTypeVerb.Create);
				}
			}
		}

		public void Delete()
		{
			Delete(true);
		}

		/// <summary>
		/// This is a soft delete: the row stays in the table with deleted = 1. The IDs are copied
		/// first because Clear empties them, and the Destroy event carries the copies. Clear also
		/// resets Deleted to false, so Deleted is set to true last.
		/// </summary>
		public void Delete(Boolean AddRevision)
		{
			if (AddRevision)
			{
				// The deleted revision is recorded before the row is marked.
				NewDeletedRevision();
			}

			Guid weedobservationid = this.WeedObservationID;
			Guid crophealthobservationdetailid = this.CropHealthObservationDetailID;

			lock (typeof(DatabaseLocker))
			{
				String query = "Update crophealthobservationdetails set deleted = 1 WHERE crophealthobservationdetailid=@crophealthobservationdetailid";
				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
					{
						cn.Open();
						cmd.Parameters.AddWithValue("@crophealthobservationdetailid", CropHealthObservationDetailID);
						cmd.ExecuteNonQuery();
						Clear();
					}
					cn.Close();
				}
			}

			// Unlike the Create and Update events, this one is raised after the lock is released.
			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.CropHealthObservationDetail_Changed(weedobservationid, crophealthobservationdetailid, CREventTypeVerb.Destroy);
			}
			Deleted = true;
		}
	}
}
