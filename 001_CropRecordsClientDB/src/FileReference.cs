using System;
using System.Data;
using System.Data.SQLite;
using Newtonsoft.Json;
using NLog;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using System.IO;


namespace CropRecordsClientDB
{
	/// <summary>
	/// A logical file with its checksums, size and dates. Its stored copies are FileInstance rows
	/// that share its ID.
	/// </summary>
	public class FileReference : BaseRow, CropRecordsPCL.Models.IFileReference, CropRecordsPCL.Models.IFileReferenceProperties
	{
		Guid _FileReferenceID = Guid.Empty;
		private string _FileName = "";
		long _FileDateChangedTicks = 0;
		long _FileDateCreatedTicks = 0;
		String _MD5checksum = "";
		String _SHA1checksum = "";
		long _FileSize = 0;
		bool _Obsolete = false;

		// CropRecordsPCL.Models.IBaseRow overrides
		public override Guid RowID() { return _FileReferenceID; }

		// CropRecordsPCL.Models.IFileReference overrides
		public Guid FileReferenceID { get { return _FileReferenceID; } set { _FileReferenceID = value; } }
		

		public string FileName { get { return this._FileName; } set { this._FileName = value; } }

		/// <summary>
		/// DateTime ticks (100-nanosecond intervals) of the time the file was changed.
		/// </summary>
		public long FileDateChangedTicks
		{
			get { return this._FileDateChangedTicks; }
			set { this._FileDateChangedTicks = value; }
		}

		/// <summary>
		/// UTC string representing the date and time the file reference singleton
		/// was changed in the database.
		/// </summary>
		public string FileDateChangedString
		{
			get
			{
				// The ticks are formatted as they are, with no time zone conversion.
				return new DateTime(this._FileDateChangedTicks).ToString("yyyy-MM-dd HH:mm:ss.fff");
			}
		}


		/// <summary>
		/// System.DateTime representing the time when the file reference singleton
		/// was changed in the database. Conversion from FileDateChangedTicks to DateTime
		/// doesn't take into account daylight savings time.
		/// </summary>
		public DateTime FileDateChanged
		{
			// The ticks are read as UTC, while the setter keeps the ticks of any DateTime kind it
			// is given.
			get { return new DateTime(this._FileDateChangedTicks, DateTimeKind.Utc); }
			set { this._FileDateChangedTicks = value.Ticks; }
		}

		/// <summary>
		/// DateTime ticks (100-nanosecond intervals) of the time the file was created.
		/// </summary>
		public long FileDateCreatedTicks
		{
			get { return this._FileDateCreatedTicks; }
			set { this._FileDateCreatedTicks = value; }
		}

		/// <summary>
		/// UTC string representing the date and time the file reference singleton
		/// was created in the database.
		/// </summary>
		public string FileDateCreatedString
		{
			get
			{
				return new DateTime(this._FileDateCreatedTicks).ToString("yyyy-MM-dd HH:mm:ss.fff");
			}
		}


		/// <summary>
		/// System.DateTime representing the time when the file reference singleton
		/// was created in the database. Conversion from FileDateCreatedTicks to DateTime
		/// doesn't take into account daylight savings time.
		/// </summary>
		public DateTime FileDateCreated
		{
			get { return new DateTime(this._FileDateCreatedTicks, DateTimeKind.Utc); }
			set { this._FileDateCreatedTicks = value.Ticks; }
		}


		/// <summary>
		/// A string representing the file's MD5 hash value.
		/// <para><seealso href="https://en.wikipedia.org/wiki/MD5" /></para>
		/// One of potentially many checksums of the stored file.
		/// </summary>
		public String Md5checksum
		{
			get { return this._MD5checksum; }
			set { this._MD5checksum = value; }
		}

		/// <summary>
		/// A string representing the file's SHA1 hash value.
		/// <para><seealso href="https://en.wikipedia.org/wiki/SHA-1" /></para>
		/// One of potentially many checksums of the stored file.
		/// </summary>
		public String SHA1checksum
		{
			get { return this._SHA1checksum; }
			set { this._SHA1checksum = value; }
		}

		/// <summary>
		/// A bool simply indicating whether the file binary has been uploaded to the cloud or at least to local file storage.
		/// </summary>
		public bool Uploaded { get; set; }

		/// <summary>
		/// The length of the file captured at creation. Note that this will change
		/// if/when the file binary data is replaced with a different but similar file.
		/// </summary>
		public long FileSize
		{
			get { return this._FileSize; }
			set { this._FileSize = value; }
		}

		/// <summary>
		/// Indicates whether this entry is superceded by a later entry.
		/// </summary>
		public Boolean Obsolete
		{
			get { return this._Obsolete; }
			set { this._Obsolete = value; }
		}

		public FileReference(DBInfo dbinfo) : base()
		{
			init();
			this.DBInfo = dbinfo;
		}

		public FileReference(DBInfo dbinfo, Guid filereferenceID) : base()
		{
			init();
			this.DBInfo = dbinfo;
			Load(filereferenceID);
		}

		void init()
		{
			this.TableName = "filereferences";
			this.ObjectName = "filereference";
		}

		bool Load(Guid filereferenceID)
		{
			bool status = false;

			// An empty ID or a missing row leaves the object cleared, and a later Save inserts it
			// under a new ID.
			if (filereferenceID != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					string query = "SELECT * FROM filereferences WHERE filereferenceid=@filereferenceid";

					using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
					{
						cn.Open();

						using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
						{
							cmd.Parameters.AddWithValue("@filereferenceid", filereferenceID);
							using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								DataTable dt = new DataTable();
								da.Fill(dt);

								if (dt != null && dt.Rows.Count > 0)
								{
									DataRow row = dt.Rows[0];
									_FileReferenceID = filereferenceID;
									_FileDateChangedTicks = (Int64)row["filedatechangedticks"];
									_FileDateCreatedTicks = (Int64)row["filedatecreatedticks"];
									_MD5checksum = row["md5checksum"].ToString();
									_SHA1checksum = row["sha1checksum"].ToString();
									_FileSize = (Int64)row["filesize"];
									long obsolete = (Int64)row["obsolete"]; _Obsolete = (obsolete == 0) ? false : true;
									_FileName = row["filename"].ToString();
									status = true;
									ExistsInDatabase = true;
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
				ClearObject();
			}

			// Return our status
			return status;
		}

		void ClearObject()
		{
			_FileName = "";
			_FileReferenceID = Guid.Empty;
			_FileDateChangedTicks = 0;
			_FileDateCreatedTicks = 0;
			_MD5checksum = "";
			_SHA1checksum = "";
			_FileSize = 0;
			_Obsolete = false;
			ExistsInDatabase = false;
		}

		public bool Save()
		{
			return SaveObject(true);
		}

		/// <summary>
		/// The revision argument is not used. This overload only skips adding a new revision.
		/// </summary>
		public bool Save(Revision rev)
		{
			// this will save the object without adding
			// a new revision
			return SaveObject(false);
		}

		/// <summary>
		/// Always returns true, and failures surface only as exceptions.
		/// </summary>
		public bool SaveObject(bool AddRevision)
		{
			// If we don't have a filereferenceid
			// its okay because we are saving a new object
			if (this._FileReferenceID == Guid.Empty)
			{
				this._FileReferenceID = Guid.NewGuid();
			}

			bool saved = false;

			lock (typeof(DatabaseLocker))
			{
				// first check to see if its saved
				string checkexistsquery = "Select filereferenceid From filereferences WHERE filereferenceid=@filereferenceid";

				using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(checkexistsquery, cn))
					{
						cn.Open();

						cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);

						using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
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
			if (saved)
			{
				// Update the object
				UpdateSaved(AddRevision);
			}
			else
			{
				// else it wasn't saved so lets save a new object to the database
				InsertNew(AddRevision);
			}
			
			return true;
		}
		
		void UpdateSaved(bool AddRevision)
		{
			// The revision is recorded before the row is written, so a failing write can still
			// leave a revision behind.
			if (AddRevision) NewRevision();

			lock (typeof(DatabaseLocker))
			{
				string query = "UPDATE filereferences SET filedatechangedticks=@filedatechangedticks,filedatecreatedticks=@filedatecreatedticks," +
				"md5checksum=@md5checksum,sha1checksum=@sha1checksum,filesize=@filesize,obsolete=@obsolete,filename=@filename  WHERE filereferenceid=@filereferenceid;";


				using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					cn.Open();

					using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
					{
						cmd.Parameters.AddWithValue("@filedatechangedticks", _FileDateChangedTicks);
						cmd.Parameters.AddWithValue("@filedatecreatedticks", _FileDateCreatedTicks);
						cmd.Parameters.AddWithValue("@md5checksum", _MD5checksum);
						cmd.Parameters.AddWithValue("@sha1checksum", _SHA1checksum);
						cmd.Parameters.AddWithValue("@filesize", _FileSize);
						Int64 obsolete = (_Obsolete == true) ? 1 : 0; cmd.Parameters.AddWithValue("@obsolete", obsolete);
						cmd.Parameters.AddWithValue("@filename", _FileName);
						cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
						cmd.ExecuteNonQuery();

					}

					cn.Close();
				}
				ExistsInDatabase = true;
			}
		}

		void InsertNew(bool AddRevision)
		{
			if (AddRevision) NewRevision();

			lock (typeof(DatabaseLocker))
			{
				string query =
					"INSERT INTO filereferences (filereferenceid,filedatechangedticks,filedatecreatedticks,md5checksum,sha1checksum,filesize,filename,obsolete)" +
					" VALUES (@filereferenceid,@filedatechangedticks,@filedatecreatedticks,@md5checksum,@sha1checksum,@filesize,@filename,@obsolete);";

				using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					cn.Open();

					using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
					{
						cmd.Parameters.AddWithValue("@filedatechangedticks", _FileDateChangedTicks);
						cmd.Parameters.AddWithValue("@filedatecreatedticks", _FileDateCreatedTicks);
						cmd.Parameters.AddWithValue("@md5checksum", _MD5checksum);
						cmd.Parameters.AddWithValue("@sha1checksum", _SHA1checksum);
						cmd.Parameters.AddWithValue("@filesize", _FileSize);
						cmd.Parameters.AddWithValue("@filename", _FileName);
						Int64 obsolete = (_Obsolete == true) ? 1 : 0; cmd.Parameters.AddWithValue("@obsolete", obsolete);
						cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
						cmd.ExecuteNonQuery();
					}

					cn.Close();
				}
				ExistsInDatabase = true;
			}
		}

		public bool Delete()
		{
			return Delete(true);
		}

		/// <summary>
		/// This is a soft delete that sets obsolete to 1 and keeps the row, so its instances remain
		/// in the database.
		/// </summary>
		public bool Delete(bool AddRevision)
		{
			if (AddRevision) NewDeletedRevision();

			lock (typeof(DatabaseLocker))
			{
				string query = "Update filereferences set obsolete = 1 WHERE filereferenceid=@filereferenceid";

				using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
				using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
				{
					cn.Open();
					cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
					cmd.ExecuteNonQuery();

					// Clearing resets the ID, so calling Save afterward would insert a new row
					// instead of restoring this one.
					ClearObject();
				}
			}
			Deleted = true;

			return this.Deleted;
		}

		/// <summary>
		/// Each ID triggers a separate load query, so N instances cost N+1 queries. With
		/// OnlyCompleted set, only instances with ready=1 are returned.
		/// </summary>
		public List<CropRecordsPCL.Models.IFileInstance> IFileInstances(bool OnlyCompleted)
		{
			var status = new List<CropRecordsPCL.Models.IFileInstance>();

			lock (typeof(DatabaseLocker))
			{
				string query = "SELECT fileinstanceid FROM fileinstances WHERE filereferenceid=@filereferenceid";
				if (OnlyCompleted == true)
				{
					query += " and fileinstances.ready=1";
				}

				using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					cn.Open();

					using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
					{
						cmd.Parameters.AddWithValue("@filereferenceid", this.FileReferenceID);
						using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
						{
							DataTable dt = new DataTable();
							da.Fill(dt);

							if (dt != null)
							{
								foreach (DataRow row in dt.Rows)
								{
									Guid fileinstanceID = (Guid)row["fileinstanceid"];
									var fi = new FileInstance(this.DBInfo, fileinstanceID);
									status.Add(fi);
								}
							}
						}
					}
					cn.Close();
				}
			}

			return status;
		}

		/// <summary>
		/// Copies the first ready instance to a file with a new GUID name in the daily temp
		/// directory, keeping the original extension. Returns the new path, or "" when there is no
		/// ready copy or the copy fails.
		/// </summary>
		public string CopyToTemporaryFile()
		{
			string status = "";

			string tempDirCurDay = this.DBInfo.TempDirectoryDaily;
			string ext = Path.GetExtension(FileName);
			// For example, "field.pdf" becomes "<new guid>.pdf", so repeated copies never collide.
			string GUID = Guid.NewGuid().ToString() + ext;
			string path = Path.Combine(tempDirCurDay, GUID);
			Directory.CreateDirectory(tempDirCurDay);

			// Find the file instance
			var fileinstances = FileReference_Manager.FileInstances(this, true);
			if (fileinstances.Count > 0)
			{
				try
				{
					// copy the file
					File.Copy(fileinstances[0].FullFilePath(), path, true);

					// set status
					status = path;
				}
				catch (Exception exp)
				{
					LogManager.GetCurrentClassLogger().Error(exp.ToString());
				}
			}

			// return our status;
			return status;
		}

		/// <summary>
		/// Does the same as the overload above, but into the given folder, which is created if
		/// missing.
		/// </summary>
		public string CopyToTemporaryFile(string tempDirectoryPath)
		{
			string status = "";

			string ext = Path.GetExtension(FileName);
			string GUID = Guid.NewGuid().ToString() + ext;
			string path = Path.Combine(tempDirectoryPath, GUID);
			Directory.CreateDirectory(tempDirectoryPath);

			// Find the file instance
			var fileinstances = FileReference_Manager.FileInstances(this, true);
			if (fileinstances.Count > 0)
			{
				try
				{
					// copy the file
					File.Copy(fileinstances[0].FullFilePath(), path, true);

					// set status
					status = path;
				}
				catch (Exception exp)
				{
					LogManager.GetCurrentClassLogger().Error(exp.ToString());
				}
			}

			// return our status;
			return status;
		}

		public string GetPathOnDisk()
		{
			return FileReference_Manager.GetLocalFilePath(this);
		}
	}
}
