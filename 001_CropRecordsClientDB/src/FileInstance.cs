/*
 * Maps one row of the SQLite fileinstances table onto an object. A constructor given an ID fills
 * the fields from that row, Save writes them back, and Delete removes the row. SaveObject assigns
 * a new Guid when the ID is empty. It then queries for that ID and calls UpdateSaved when a row
 * exists, or InsertNew otherwise, so one call serves both new and loaded objects. Every database
 * step opens its own connection inside a lock on the DatabaseLocker type, which runs it one at a
 * time with any other code locking that type. Booleans are stored as INTEGER 1/0 and the timestamp
 * as DateTime ticks.
 */
using System;
using System.Data;
using System.Data.SQLite;
using Newtonsoft.Json;
using NLog;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.IO;


namespace CropRecordsClientDB
{
	public class FileInstance : CropRecordsPCL.Models.IFileInstance, CropRecordsPCL.Models.IFileInstanceProperties
	{
		Guid _FileInstanceID = Guid.Empty;
		Guid _FileReferenceID = Guid.Empty;
		string _FileName = "";
		bool _Ready = false;
		bool _Failed = false;
		/// <summary>
		/// Starts at the current UTC ticks, so an instance saved without setting TimeStamp records
		/// the time it was constructed.
		/// </summary>
		long _TimeStamp = DateTime.UtcNow.Ticks;
		bool _Compressed = false;
		/// <summary>
		/// Supplies the connection string for every query and the user-files directory for
		/// FullFilePath, so it must be set before Load, Save or Delete run.
		/// </summary>
		DBInfo _dbinfo;

		public Guid FileInstanceID { get { return _FileInstanceID; } set { _FileInstanceID = value; } }
		public Guid FileReferenceID { get { return _FileReferenceID; } set { _FileReferenceID = value; } }
		public Guid FileSourceID { get; set; }
		public bool Compressed { get { return _Compressed; } set { _Compressed = value; } }

		public string FileName { get { return _FileName; } set { _FileName = value; } }
		public bool Ready { get { return _Ready; } set { _Ready = value; } }
		public bool Failed { get { return _Failed; } set { _Failed = value; } }
		public long TimeStamp { get { return _TimeStamp; } set { _TimeStamp = value; } }

		/// <summary>
		/// Set true by a successful Load, UpdateSaved or InsertNew, and set false by ClearObject.
		/// </summary>
		bool _ExistsInDatabase = false;
		public bool ExistsInDatabase { get { return _ExistsInDatabase; } set { _ExistsInDatabase = value; } }
		
		public DBInfo DBInfo { get { return _dbinfo; } set { _dbinfo = value; } }


		public FileInstance(DBInfo dbinfo)
		{
			init();
			this._dbinfo = dbinfo;
		}

		/// <summary>
		/// An empty ID or an ID with no matching row does not throw: Load clears the object,
		/// leaving an empty ID and ExistsInDatabase false.
		/// </summary>
		public FileInstance(DBInfo dbinfo, Guid fileinstanceID)
		{
			init();
			this._dbinfo = dbinfo;
			// Runs after _dbinfo is assigned because Load reads its connection string.
			Load(fileinstanceID);
		}

		void init()
		{
		}

		bool Load(Guid fileinstanceID)
		{
			bool status = false;

			if (fileinstanceID != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					string query = "SELECT * FROM fileinstances WHERE fileinstanceid=@fileinstanceid";

					using (SQLiteConnection cn = new SQLiteConnection(this._dbinfo.ConnectionString))
					{
						cn.Open();

						using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
						{
							cmd.Parameters.AddWithValue("@fileinstanceid", fileinstanceID);
							using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
							{
								DataTable dt = new DataTable();
								da.Fill(dt);

								// Only the first matching row is read; fileinstanceid is the
								// primary key, so there is at most one.
								if (dt != null && dt.Rows.Count > 0)
								{
									DataRow row = dt.Rows[0];
									_FileInstanceID = fileinstanceID;
									_FileReferenceID = (Guid)row["filereferenceid"];
									_FileName = row["filename"].ToString();
									// SQLite INTEGER columns come back as Int64, hence the cast,
									// and any nonzero value reads as true.
									long ready = (Int64)row["ready"]; _Ready  = (ready == 0) ? false : true;
									long failed = (Int64)row["failed"]; _Failed = (failed == 0) ? false : true;
									long compressed = (Int64)row["compressed"]; _Compressed = (compressed == 0) ? false : true;
									_TimeStamp = (Int64)row["instancetimestamp"];
									status = true;
									_ExistsInDatabase = true;
								}
							}
						}

						cn.Close();
					}
				}
			}

			// If we could not load one create a new object
			if (status == false)
			{
				// A failed load resets every field, so no partial state from a half-read row is
				// kept.
				ClearObject();
			}

			// Return our status
			return status;
		}

		void ClearObject()
		{
			_FileInstanceID = Guid.Empty;
			_FileReferenceID = Guid.Empty;
			_FileName = "";
			_Ready = false;
			_Failed = false;
			// A cleared object gets a fresh timestamp, the same as a newly constructed one.
			_TimeStamp = DateTime.UtcNow.Ticks;
			_ExistsInDatabase = false;
		}

		public void Save()
		{
			SaveObject();
		}

		public void SaveObject()
		{
			// If we don't have a fileinstanceid
			// its okay because we are saving a new object
			if (this._FileInstanceID == Guid.Empty)
			{
				// The new ID is stored in the field, so a second Save of the same object finds the
				// row and updates it instead of inserting it again.
				this._FileInstanceID = Guid.NewGuid();
			}

			bool saved = false;

			lock (typeof(DatabaseLocker))
			{
				// first check to see if its saved
				string checkexistsquery = "Select fileinstanceid From fileinstances WHERE fileinstanceid = @fileinstanceid";

				using (SQLiteConnection cn = new SQLiteConnection(this._dbinfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(checkexistsquery, cn))
					{
						cn.Open();

						cmd.Parameters.AddWithValue("@fileinstanceid", _FileInstanceID);

						using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
						{
							DataTable dt = new DataTable();
							da.Fill(dt);

							// if we found it then mark it as saved
							if (dt != null && dt.Rows.Count > 0)
							{
								saved = true;
							}
						}
					}

					cn.Close();
				}
			}

			// Save it
			// actually we don't need to do any revisions
			// because there is no changeable data in this object
			if (saved)
			{
				// Update the object
				UpdateSaved();
				// The return keeps execution from falling through to InsertNew.
				return;
			}

			// else it wasn't saved so lets save a new object to the database
			InsertNew();
		}

		void UpdateSaved()
		{
			lock (typeof(DatabaseLocker))
			{
				string query =
					"UPDATE fileinstances "
						+ "SET filereferenceid=@filereferenceid,filename=@filename,ready=@ready,failed=@failed,"
							+ "instancetimestamp=@instancetimestamp,compressed=@compressed " +
					" WHERE fileinstanceid=@fileinstanceid;";


				using (SQLiteConnection cn = new SQLiteConnection(this._dbinfo.ConnectionString))
				{
					cn.Open();

					using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
					{
						cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
						cmd.Parameters.AddWithValue("@filename", _FileName);
						// Writes 1 or 0 so that the nonzero test in Load reads the same value
						// back.
						Int64 ready = (_Ready == true) ? 1 : 0; cmd.Parameters.AddWithValue("@ready", ready);
						Int64 failed = (_Failed == true) ? 1 : 0; cmd.Parameters.AddWithValue("@failed", failed);
						cmd.Parameters.AddWithValue("@instancetimestamp", _TimeStamp);
						cmd.Parameters.AddWithValue("@fileinstanceid", _FileInstanceID);
						Int64 compressed = (_Compressed == true) ? 1 : 0; cmd.Parameters.AddWithValue("@compressed", compressed);
						cmd.ExecuteNonQuery();

					}

					cn.Close();
				}
				_ExistsInDatabase = true;
			}
		}

		void InsertNew()
		{
			lock (typeof(DatabaseLocker))
			{
				string query =
					"INSERT INTO fileinstances (fileinstanceid,filereferenceid,compressed,ready,failed,instancetimestamp,filename)" +
					" VALUES (@fileinstanceid,@filereferenceid,@compressed,@ready,@failed,@instancetimestamp,@filename);";

				using (SQLiteConnection cn = new SQLiteConnection(this._dbinfo.ConnectionString))
				{
					cn.Open();

					using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
					{
						cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
						cmd.Parameters.AddWithValue("@filename", _FileName);
						Int64 ready = (_Ready == true) ? 1 : 0; cmd.Parameters.AddWithValue("@ready", ready);
						Int64 failed = (_Failed == true) ? 1 : 0; cmd.Parameters.AddWithValue("@failed", failed);
						cmd.Parameters.AddWithValue("@instancetimestamp", _TimeStamp);
						cmd.Parameters.AddWithValue("@fileinstanceid", _FileInstanceID);
						Int64 compressed = (_Compressed == true) ? 1 : 0; cmd.Parameters.AddWithValue("@compressed", compressed);
						cmd.ExecuteNonQuery();
					}

					cn.Close();
				}
				_ExistsInDatabase = true;
			}
		}

		public void Delete()
		{
			lock (typeof(DatabaseLocker))
			{
				string query = "DELETE FROM fileinstances WHERE fileinstanceid=@fileinstanceid";

				using (SQLiteConnection cn = new SQLiteConnection(this._dbinfo.ConnectionString))
				using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
				{
					cn.Open();
					cmd.Parameters.AddWithValue("@fileinstanceid", _FileInstanceID);
					cmd.ExecuteNonQuery();
					// Resetting after the delete empties the ID, so saving this object again gets
					// a new Guid and inserts a new row.
					ClearObject();
				}
			}
		}

		public string FullFilePath()
		{
			// Path.Combine returns FileName unchanged when FileName is a rooted path.
			return Path.Combine(DBInfo.DBUserFilesDirectory, this.FileName);
		}
	}
}
