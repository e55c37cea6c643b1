/*
 * Maps one row of the SQLite table filesynccachedfiles, keyed by a SHA-1 checksum string, to an
 * object holding thirteen boolean status flags and a file size. Load and Reload read the row
 * inside SqliteDatabaseLocker, LoadFromDataRow turns the stored integers into booleans, and Clear
 * resets every field when no row is found. Save first checks whether the row exists, then runs
 * either UPDATE or INSERT, each in its own locked section; Delete removes the row and clears the
 * object. FastInsert2 and FastInsert3 write the same row with INSERT OR REPLACE through a command
 * held by a caller-supplied wrapper, so one prepared command can be refilled and run for many
 * rows.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL.Helper;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Data;
using System.Data.SQLite;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
	/// <summary>
	/// Each instance mirrors at most one table row, and the row is found only by SHA1Checksum.
	/// Apart from the flags, the only state is the connection info given to the constructor and the
	/// per-instance UniqueRowID.
	/// </summary>
	public class FileSyncCachedFile_Desktop : IBaseRow_FastUpdate, IBaseRow_FastUpdate3, IFileSyncCachedFile
	{
		/// <summary>
		/// Assigned once per instance from a new GUID and never read from or written to the table,
		/// so two objects loaded from the same row still have different IDs.
		/// </summary>
		private Guid _UniqueRowID = Guid.NewGuid();

		public Guid UniqueRowID
		{
			get
			{
				return _UniqueRowID;
			}
		}


		/// <summary>
		/// Used only by the CompareTo methods; every SQL string in this class spells out the table
		/// name itself, so renaming the table means editing those strings as well.
		/// </summary>
		public string TableName { get { return "filesynccachedfiles"; } }

		/// <summary>
		/// Set only by the constructor and never null-checked; every query opens a fresh
		/// SQLiteConnection from its ConnectionString and closes it before returning.
		/// </summary>
		private DBInfo _FileSyncDBInfo;
		public DBInfo FileSyncDBInfo { get { return _FileSyncDBInfo; } }

		/// <summary>
		/// Set to false at the start of Load and in Clear, and to true by LoadFromDataRow and after
		/// a successful update or insert. The public setter lets callers override it, and
		/// FastInsert2/FastInsert3 leave it unchanged.
		/// </summary>
		private bool _ExistsInDatabase;
		public bool ExistsInDatabase
		{
			get { return _ExistsInDatabase; }
			set { _ExistsInDatabase = value; }
		}

		/// <summary>
		/// The row key. An empty string means "no row": Load and Save skip the database entirely in
		/// that case, and Clear puts the value back to empty.
		/// </summary>
		private string _SHA1Checksum = "";
		public string SHA1Checksum
		{
			get { return _SHA1Checksum; }
			set { _SHA1Checksum = value; }
		}

		/// <summary>
		/// This and the other boolean flags below are each stored in a lowercase column of the same
		/// name as the integer 1 for true or 0 for false.
		/// </summary>
		private bool _Downloaded;
		public bool Downloaded
		{
			get { return _Downloaded; }
			set { _Downloaded = value; }
		}

		private bool _Downloading;
		public bool Downloading
		{
			get { return _Downloading; }
			set { _Downloading = value; }
		}

		private bool _NeedsUploaded;
		public bool NeedsUploaded
		{
			get { return _NeedsUploaded; }
			set { _NeedsUploaded = value; }
		}

		private bool _UploadError;
		public bool UploadError
		{
			get { return _UploadError; }
			set { _UploadError = value; }
		}

		private bool _DownloadError;
		public bool DownloadError
		{
			get { return _DownloadError; }
			set { _DownloadError = value; }
		}

		private bool _Uploading;
		public bool Uploading
		{
			get { return _Uploading; }
			set { _Uploading = value; }
		}

		private bool _Uploaded;
		public bool Uploaded
		{
			get { return _Uploaded; }
			set { _Uploaded = value; }
		}


		/// <summary>
		/// The four directory-copy flags and two copy-error flags follow the same 1/0 storage rule
		/// as the transfer flags above.
		/// </summary>
		private bool _NeedsCopiedToDirectories;
		public bool NeedsCopiedToDirectories
		{
			get { return _NeedsCopiedToDirectories; }
			set { _NeedsCopiedToDirectories = value; }
		}

		private bool _NeedsCopiedFromDirectories;
		public bool NeedsCopiedFromDirectories
		{
			get { return _NeedsCopiedFromDirectories; }
			set { _NeedsCopiedFromDirectories = value; }
		}

		private bool _CopyingToDirectories;
		public bool CopyingToDirectories
		{
			get { return _CopyingToDirectories; }
			set { _CopyingToDirectories = value; }
		}

		private bool _CopyingFromDirectories;
		public bool CopyingFromDirectories
		{
			get { return _CopyingFromDirectories; }
			set { _CopyingFromDirectories = value; }
		}

		private bool _CopyToDirectoriesError;
		public bool CopyToDirectoriesError
		{
			get { return _CopyToDirectoriesError; }
			set { _CopyToDirectoriesError = value; }
		}

		private bool _CopyFromDirectoriesError;
		public bool CopyFromDirectoriesError
		{
			get { return _CopyFromDirectoriesError; }
			set { _CopyFromDirectoriesError = value; }
		}

		/// <summary>
		/// Stored and read as a 64-bit integer without conversion; Clear resets it to 0.
		/// </summary>
		private long _FileSize;
		public long FileSize
		{
			get { return _FileSize; }
			set { _FileSize = value; }
		}

		/// <summary>
		/// The object starts empty: checksum "", every flag false and size 0, until Load,
		/// LoadFromDataRow or the property setters fill it.
		/// </summary>
		public FileSyncCachedFile_Desktop(DBInfo fileSyncDBInfo)
		{
			_FileSyncDBInfo = fileSyncDBInfo;
		}

		/// <summary>
		/// Re-reads the row for the current checksum. If a previous failed Load already cleared the
		/// checksum to "", this returns false without touching the database.
		/// </summary>
		public async Task<bool> Reload()
		{
			return await Load(_SHA1Checksum).ConfigureAwait(false);
		}

		/// <summary>
		/// Returns true only when a matching row was found and read. On any other outcome every
		/// field is cleared, the checksum included; for example Load("abc") with no such row leaves
		/// SHA1Checksum as "", so a following Save writes nothing.
		/// </summary>
		public async Task<bool> Load(string sha1Checksum)
		{
			// Reset before the query so a failed or skipped lookup never leaves a stale true from
			// an earlier load.
			_ExistsInDatabase = false;

			bool Retval = false;
			if (sha1Checksum != "")
			{
				// The query runs synchronously inside the locker's delegate; Retval is captured by
				// the lambda and read only after the awaited lock call has finished.
				await SqliteDatabaseLocker.LockDatabaseAsync(() =>
				{
					Retval = LoadQuery(sha1Checksum);
				}).ConfigureAwait(false);
			}

			if(!Retval)
			{
				Clear();
			}

			return Retval;
		}

		/// <summary>
		/// Reads every column of the matching rows into a DataTable; if more than one row matched,
		/// only the first is used. Returns false when no row matches.
		/// </summary>
		private bool LoadQuery(string sha1Checksum)
		{
			bool Retval = false;

			string SQLQuery = "SELECT * FROM filesynccachedfiles WHERE sha1checksum=@sha1checksum";

			using (SQLiteConnection con = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
			{
				con.Open();

				using (SQLiteCommand cmd = new SQLiteCommand(SQLQuery, con))
				{
					cmd.Parameters.AddWithValue("@sha1checksum", sha1Checksum);

					using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
					{
						DataTable dt = new DataTable();
						// Fill opens a result set on the already open connection; the adapter and
						// command are disposed before the connection is closed.
						da.Fill(dt);

						if (dt != null && dt.Rows.Count > 0)
						{
							_ExistsInDatabase = true;

							DataRow dr1 = dt.Rows[0];
							Retval = LoadFromDataRow(dr1);
						}
					}
				}

				con.Close();
			}

			return Retval;
		}

		/// <summary>
		/// Public, so a caller holding a DataRow from its own query of this table can fill the
		/// object without another lookup. Each flag column is cast straight to long, so a NULL or
		/// non-integer value throws InvalidCastException; any nonzero value counts as true, so a
		/// stored 2 reads as true. It returns true whenever no exception is thrown.
		/// </summary>
		public bool LoadFromDataRow(DataRow dr1)
		{
			_SHA1Checksum = dr1["sha1checksum"].ToString();

			long DownloadedLong = (long)dr1["downloaded"];
			_Downloaded = DownloadedLong != 0;

			long DownloadingLong = (long)dr1["downloading"];
			_Downloading = DownloadingLong != 0;

			long NeedsUploadedLong = (long)dr1["needsuploaded"];
			_NeedsUploaded = NeedsUploadedLong != 0;

			long UploadErrorLong = (long)dr1["uploaderror"];
			_UploadError = UploadErrorLong != 0;

			long DownloadErrorLong = (long)dr1["downloaderror"];
			_DownloadError = DownloadErrorLong != 0;

			long UploadingLong = (long)dr1["uploading"];
			_Uploading = UploadingLong != 0;

			long UploadedLong = (long)dr1["uploaded"];
			_Uploaded = UploadedLong != 0;

			long NeedsCopiedToDirectoriesLong = (long)dr1["needscopiedtodirectories"];
			_NeedsCopiedToDirectories = NeedsCopiedToDirectoriesLong != 0;

			long NeedsCopiedFromDirectoriesLong = (long)dr1["needscopiedfromdirectories"];
			_NeedsCopiedFromDirectories = NeedsCopiedFromDirectoriesLong != 0;

			long CopyingToDirectoriesLong = (long)dr1["copyingtodirectories"];
			_CopyingToDirectories = CopyingToDirectoriesLong != 0;

			long CopyingFromDirectoriesLong = (long)dr1["copyingfromdirectories"];
			_CopyingFromDirectories = CopyingFromDirectoriesLong != 0;

			long CopyToDirectoriesErrorLong = (long)dr1["copytodirectorieserror"];
			_CopyToDirectoriesError = CopyToDirectoriesErrorLong != 0;

			long CopyFromDirectoriesErrorLong = (long)dr1["copyfromdirectorieserror"];
			_CopyFromDirectoriesError = CopyFromDirectoriesErrorLong != 0;

			// filesize is cast directly, so it must be a non-null 64-bit integer in the row.
			_FileSize = (long)dr1["filesize"];

			// Also set here so callers of this public method get the flag without going through
			// LoadQuery.
			_ExistsInDatabase = true;

			return true;
		}

		/// <summary>
		/// Resets every persisted field and ExistsInDatabase, but leaves UniqueRowID and the
		/// connection info untouched, so the object can be reused for another Load.
		/// </summary>
		private void Clear()
		{
			_SHA1Checksum = "";
			_Downloaded = false;
			_Downloading = false;
			_NeedsUploaded = false;
			_UploadError = false;
			_DownloadError = false;
			_Uploading = false;
			_Uploaded = false;
			_ExistsInDatabase = false;
			_NeedsCopiedToDirectories = false;
			_NeedsCopiedFromDirectories = false;
			_CopyingToDirectories = false;
			_CopyingFromDirectories = false;
			_CopyToDirectoriesError = false;
			_CopyFromDirectoriesError = false;
			_FileSize = 0;
		}

		/// <summary>
		/// Does nothing when the checksum is empty. Otherwise the existence check and the following
		/// write take the lock separately, not as one locked step, and the write is an UPDATE when
		/// a row was found and an INSERT when none was.
		/// </summary>
		public async Task Save()
		{
			if (_SHA1Checksum != "")
			{
				bool AlreadyExists = false;
				await SqliteDatabaseLocker.LockDatabaseAsync(() =>
				{
					AlreadyExists = SaveQuery();
				}).ConfigureAwait(false);

				if (AlreadyExists)
				{
					await UpdateSaved().ConfigureAwait(false);
				}
				else
				{
					await InsertNew().ConfigureAwait(false);
				}
			}
		}

		/// <summary>
		/// Selects only the key column, since existence is all that matters here; returns true if
		/// at least one row matches the current checksum.
		/// </summary>
		private bool SaveQuery()
		{
			bool AlreadyExists = false;

			string SQLQuery = "SELECT sha1checksum FROM filesynccachedfiles WHERE sha1checksum=@sha1checksum";

			using (SQLiteConnection con = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
			{
				using (SQLiteCommand cmd = new SQLiteCommand(SQLQuery, con))
				{
					// The command is created before the connection opens, which works because it
					// is not executed until Fill is called.
					con.Open();

					cmd.Parameters.AddWithValue("@sha1checksum", _SHA1Checksum);

					using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
					{
						DataTable dt = new DataTable();
						da.Fill(dt);

						if (dt != null && dt.Rows.Count > 0)
						{
							AlreadyExists = true;
						}
					}
				}
				
				con.Close();
			}

			return AlreadyExists;
		}


		/// <summary>
		/// Wraps the update in its own acquisition of the shared database lock.
		/// </summary>
		private async Task UpdateSaved()
		{
			await SqliteDatabaseLocker.LockDatabaseAsync(() =>
			{
				UpdateSavedQuery();
			}).ConfigureAwait(false);
		}

		/// <summary>
		/// Writes all thirteen flags and the file size onto the row whose key equals the current
		/// checksum. ExistsInDatabase is set afterwards whatever row count ExecuteNonQuery reports,
		/// so an update that matched zero rows still marks the object as stored.
		/// </summary>
		private void UpdateSavedQuery()
		{
			string SQLQuery = "UPDATE filesynccachedfiles SET downloaded=@downloaded,downloading=@downloading,needsuploaded=@needsuploaded,uploaderror=@uploaderror,downloaderror=@downloaderror,uploading=@uploading,uploaded=@uploaded,needscopiedtodirectories=@needscopiedtodirectories,needscopiedfromdirectories=@needscopiedfromdirectories,copyingtodirectories=@copyingtodirectories,copyingfromdirectories=@copyingfromdirectories,copytodirectorieserror=@copytodirectorieserror,copyfromdirectorieserror=@copyfromdirectorieserror,filesize=@filesize WHERE sha1checksum=@sha1checksum";

			using (SQLiteConnection con = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
			{
				con.Open();

				using (SQLiteCommand cmd = new SQLiteCommand(SQLQuery, con))
				{
					cmd.Parameters.AddWithValue("@sha1checksum", _SHA1Checksum);

					// Booleans are written as 1 or 0, the reverse of the nonzero test in
					// LoadFromDataRow, so a save followed by a load gives back the same flags.
					long DownloadedLong = _Downloaded ? 1 : 0;
					cmd.Parameters.AddWithValue("@downloaded", DownloadedLong);

					long DownloadingLong = _Downloading ? 1 : 0;
					cmd.Parameters.AddWithValue("@downloading", DownloadingLong);

					long NeedsUploadedLong = _NeedsUploaded ? 1 : 0;
					cmd.Parameters.AddWithValue("@needsuploaded", NeedsUploadedLong);

					long UploadErrorLong = _UploadError ? 1 : 0;
					cmd.Parameters.AddWithValue("@uploaderror", UploadErrorLong);

					long DownloadErrorLong = _DownloadError ? 1 : 0;
					cmd.Parameters.AddWithValue("@downloaderror", DownloadErrorLong);

					long UploadingLong = _Uploading ? 1 : 0;
					cmd.Parameters.AddWithValue("@uploading", UploadingLong);

					long UploadedLong = _Uploaded ? 1 : 0;
					cmd.Parameters.AddWithValue("@uploaded", UploadedLong);

					long NeedsCopiedToDirectoriesLong = _NeedsCopiedToDirectories ? 1 : 0;
					cmd.Parameters.AddWithValue("@needscopiedtodirectories", NeedsCopiedToDirectoriesLong);

					long NeedsCopiedFromDirectoriesLong = _NeedsCopiedFromDirectories ? 1 : 0;
					cmd.Parameters.AddWithValue("@needscopiedfromdirectories", NeedsCopiedFromDirectoriesLong);

					long CopyingToDirectoriesLong = _CopyingToDirectories ? 1 : 0;
					cmd.Parameters.AddWithValue("@copyingtodirectories", CopyingToDirectoriesLong);

					long CopyingFromDirectoriesLong = _CopyingFromDirectories ? 1 : 0;
					cmd.Parameters.AddWithValue("@copyingfromdirectories", CopyingFromDirectoriesLong);

					long CopyToDirectoriesErrorLong = _CopyToDirectoriesError ? 1 : 0;
					cmd.Parameters.AddWithValue("@copytodirectorieserror", CopyToDirectoriesErrorLong);

					long CopyFromDirectoriesErrorLong = _CopyFromDirectoriesError ? 1 : 0;
					cmd.Parameters.AddWithValue("@copyfromdirectorieserror", CopyFromDirectoriesErrorLong);

					cmd.Parameters.AddWithValue("@filesize", _FileSize);

					cmd.ExecuteNonQuery();
				}

				con.Close();
			}

			_ExistsInDatabase = true;
		}


		/// <summary>
		/// Wraps the insert in its own acquisition of the shared database lock.
		/// </summary>
		private async Task InsertNew()
		{
			await SqliteDatabaseLocker.LockDatabaseAsync(() =>
			{
				InsertNewQuery();
			}).ConfigureAwait(false);
		}

		/// <summary>
		/// Inserts a new row with all fifteen columns from the current fields. Parameters are bound
		/// by name, so the column order in the SQL does not have to match the order of the
		/// AddWithValue calls.
		/// </summary>
		private void InsertNewQuery()
		{
			string SQLQuery = "INSERT INTO filesynccachedfiles(sha1checksum,downloaded,downloading,needsuploaded,uploaderror,downloaderror,uploading,uploaded,needscopiedtodirectories,needscopiedfromdirectories,copyingtodirectories,copyingfromdirectories,copytodirectorieserror,copyfromdirectorieserror,filesize) VALUES(@sha1checksum,@downloaded,@downloading,@needsuploaded,@uploaderror,@downloaderror,@uploading,@uploaded,@needscopiedtodirectories,@needscopiedfromdirectories,@copyingtodirectories,@copyingfromdirectories,@copytodirectorieserror,@copyfromdirectorieserror,@filesize)";

			using (SQLiteConnection con = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
			{
				con.Open();

				using (SQLiteCommand cmd = new SQLiteCommand(SQLQuery, con))
				{
					cmd.Parameters.AddWithValue("@sha1checksum", _SHA1Checksum);

					long DownloadedLong = _Downloaded ? 1 : 0;
					cmd.Parameters.AddWithValue("@downloaded", DownloadedLong);

					long DownloadingLong = _Downloading ? 1 : 0;
					cmd.Parameters.AddWithValue("@downloading", DownloadingLong);

					long NeedsUploadedLong = _NeedsUploaded ? 1 : 0;
					cmd.Parameters.AddWithValue("@needsuploaded", NeedsUploadedLong);

					long UploadErrorLong = _UploadError ? 1 : 0;
					cmd.Parameters.AddWithValue("@uploaderror", UploadErrorLong);

					long DownloadErrorLong = _DownloadError ? 1 : 0;
					cmd.Parameters.AddWithValue("@downloaderror", DownloadErrorLong);

					long UploadingLong = _Uploading ? 1 : 0;
					cmd.Parameters.AddWithValue("@uploading", UploadingLong);

					long UploadedLong = _Uploaded ? 1 : 0;
					cmd.Parameters.AddWithValue("@uploaded", UploadedLong);

					long NeedsCopiedToDirectoriesLong = _NeedsCopiedToDirectories ? 1 : 0;
					cmd.Parameters.AddWithValue("@needscopiedtodirectories", NeedsCopiedToDirectoriesLong);

					long NeedsCopiedFromDirectoriesLong = _NeedsCopiedFromDirectories ? 1 : 0;
					cmd.Parameters.AddWithValue("@needscopiedfromdirectories", NeedsCopiedFromDirectoriesLong);

					long CopyingToDirectoriesLong = _CopyingToDirectories ? 1 : 0;
					cmd.Parameters.AddWithValue("@copyingtodirectories", CopyingToDirectoriesLong);

					long CopyingFromDirectoriesLong = _CopyingFromDirectories ? 1 : 0;
					cmd.Parameters.AddWithValue("@copyingfromdirectories", CopyingFromDirectoriesLong);

					long CopyToDirectoriesErrorLong = _CopyToDirectoriesError ? 1 : 0;
					cmd.Parameters.AddWithValue("@copytodirectorieserror", CopyToDirectoriesErrorLong);

					long CopyFromDirectoriesErrorLong = _CopyFromDirectoriesError ? 1 : 0;
					cmd.Parameters.AddWithValue("@copyfromdirectorieserror", CopyFromDirectoriesErrorLong);

					cmd.Parameters.AddWithValue("@filesize", _FileSize);

					cmd.ExecuteNonQuery();
				}
				
				con.Close();
			}

			_ExistsInDatabase = true;
		}


		/// <summary>
		/// Unlike Load and Save, this does not check for an empty checksum; it runs the delete for
		/// whatever key is current, including "".
		/// </summary>
		public async Task Delete()
		{
			await SqliteDatabaseLocker.LockDatabaseAsync(() =>
			{
				DeleteQuery();
			}).ConfigureAwait(false);
		}

		/// <summary>
		/// Clear runs right after the delete executes, so the object is reset even when no row
		/// matched.
		/// </summary>
		private void DeleteQuery()
		{
			string SQLQuery = "DELETE FROM filesynccachedfiles WHERE sha1checksum=@sha1checksum";

			using (SQLiteConnection con = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
			{
				using (SQLiteCommand cmd = new SQLiteCommand(SQLQuery, con))
				{
					con.Open();

					cmd.Parameters.AddWithValue("@sha1checksum", _SHA1Checksum);

					cmd.ExecuteNonQuery();

					Clear();
				}

				con.Close();
			}
		}

		/// <summary>
		/// Writes this object's row with INSERT OR REPLACE through the wrapper's shared command,
		/// taking no database lock itself. The wrapper must be a CommandWrapperSQLite or the cast
		/// throws. When ReuseCommand is false, any existing Cmd1 is disposed and a new one is built
		/// on the wrapper's connection with its text and fifteen parameters; when true, Cmd1 is
		/// used as left by an earlier call with false, and only the values are refilled.
		/// </summary>
		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			CommandWrapperSQLite ctmp = (CommandWrapperSQLite)commandWrapper;

			SQLiteCommand Cmd = ctmp.Cmd1;
			if (!ReuseCommand)
			{
				if (ctmp.Cmd1 == null)
				{
					ctmp.Cmd1 = ctmp.Connection.CreateCommand();
				}
				else
				{
					// The old command is disposed before it is replaced on the wrapper, so its
					// resources are released rather than left with a command nothing refers to.
					ctmp.Cmd1.Dispose();
					ctmp.Cmd1 = ctmp.Connection.CreateCommand();
				}

				Cmd = ctmp.Cmd1;

				Cmd.Parameters.Clear();

				// INSERT OR REPLACE means a row that conflicts on a unique key is removed and
				// written again, so this path needs no existence check.
				string SQLQuery = "INSERT OR REPLACE INTO filesynccachedfiles (";
				SQLQuery += "sha1checksum,downloading,downloaded,needsuploaded,uploading,uploaded,uploaderror,downloaderror,needscopiedtodirectories,needscopiedfromdirectories,copyingtodirectories,copyingfromdirectories,copytodirectorieserror,copyfromdirectorieserror,filesize) VALUES (@sha1checksum,@downloading,@downloaded,@needsuploaded,@uploading,@uploaded,@uploaderror,@downloaderror,@needscopiedtodirectories,@needscopiedfromdirectories,@copyingtodirectories,@copyingfromdirectories,@copytodirectorieserror,@copyfromdirectorieserror,@filesize);";

				Cmd.CommandText = SQLQuery;

				SQLiteParameter Sha1ChecksumDBParam = Cmd.CreateParameter();
				SQLiteParameter DownloadingDBParam = Cmd.CreateParameter();
				SQLiteParameter DownloadedDBParam = Cmd.CreateParameter();
				SQLiteParameter NeedsUploadedDBParam = Cmd.CreateParameter();
				SQLiteParameter UploadingDBParam = Cmd.CreateParameter();
				SQLiteParameter UploadedDBParam = Cmd.CreateParameter();
				SQLiteParameter UploadErrorDBParam = Cmd.CreateParameter();
				SQLiteParameter DownloadErrorDBParam = Cmd.CreateParameter();
				SQLiteParameter NeedsCopiedToDirectoriesDBParam = Cmd.CreateParameter();
				SQLiteParameter NeedsCopiedFromDirectoriesDBParam = Cmd.CreateParameter();
				SQLiteParameter CopyingToDirectoriesDBParam = Cmd.CreateParameter();
				SQLiteParameter CopyingFromDirectoriesDBParam = Cmd.CreateParameter();
				SQLiteParameter CopyToDirectoriesErrorDBParam = Cmd.CreateParameter();
				SQLiteParameter CopyFromDirectoriesErrorDBParam = Cmd.CreateParameter();
				SQLiteParameter FileSizeDBParam = Cmd.CreateParameter();
				
				Sha1ChecksumDBParam.ParameterName = "@sha1checksum";
				DownloadingDBParam.ParameterName = "@downloading";
				DownloadedDBParam.ParameterName = "@downloaded";
				NeedsUploadedDBParam.ParameterName = "@needsuploaded";
				UploadingDBParam.ParameterName = "@uploading";
				UploadedDBParam.ParameterName = "@uploaded";
				UploadErrorDBParam.ParameterName = "@uploaderror";
				DownloadErrorDBParam.ParameterName = "@downloaderror";
				NeedsCopiedToDirectoriesDBParam.ParameterName = "@needscopiedtodirectories";
				NeedsCopiedFromDirectoriesDBParam.ParameterName = "@needscopiedfromdirectories";
				CopyingToDirectoriesDBParam.ParameterName = "@copyingtodirectories";
				CopyingFromDirectoriesDBParam.ParameterName = "@copyingfromdirectories";
				CopyToDirectoriesErrorDBParam.ParameterName = "@copytodirectorieserror";
				CopyFromDirectoriesErrorDBParam.ParameterName = "@copyfromdirectorieserror";
				FileSizeDBParam.ParameterName = "@filesize";

				// The order of these Add calls fixes the positional indexes used below: 0
				// checksum, 1 downloading, 2 downloaded, 3 needsuploaded, 4 uploading, 5 uploaded,
				// 6 uploaderror, 7 downloaderror, 8 to 11 the copy flags, 12 and 13 the copy
				// errors, 14 filesize.
				Cmd.Parameters.Add(Sha1ChecksumDBParam);
				Cmd.Parameters.Add(DownloadingDBParam);
				Cmd.Parameters.Add(DownloadedDBParam);
				Cmd.Parameters.Add(NeedsUploadedDBParam);
				Cmd.Parameters.Add(UploadingDBParam);
				Cmd.Parameters.Add(UploadedDBParam);
				Cmd.Parameters.Add(UploadErrorDBParam);
				Cmd.Parameters.Add(DownloadErrorDBParam);
				Cmd.Parameters.Add(NeedsCopiedToDirectoriesDBParam);
				Cmd.Parameters.Add(NeedsCopiedFromDirectoriesDBParam);
				Cmd.Parameters.Add(CopyingToDirectoriesDBParam);
				Cmd.Parameters.Add(CopyingFromDirectoriesDBParam);
				Cmd.Parameters.Add(CopyToDirectoriesErrorDBParam);
				Cmd.Parameters.Add(CopyFromDirectoriesErrorDBParam);
				Cmd.Parameters.Add(FileSizeDBParam);
			}

			// Values are set by index, not by name, so reordering the Add calls above without
			// changing these indexes would silently write flags into the wrong columns. This order
			// differs from the one in InsertNewQuery.
			Cmd.Parameters[0].Value = _SHA1Checksum;
			long Value1 = _Downloading ? 1 : 0;
			Cmd.Parameters[1].Value = Value1;
			long Value2 = _Downloaded ? 1 : 0;
			Cmd.Parameters[2].Value = Value2;
			long Value3 = _NeedsUploaded ? 1 : 0;
			Cmd.Parameters[3].Value = Value3;
			long Value4 = _Uploading ? 1 : 0;
			Cmd.Parameters[4].Value = Value4;
			long Value5 = _Uploaded ? 1 : 0;
			Cmd.Parameters[5].Value = Value5;
			long Value6 = _UploadError ? 1 : 0;
			Cmd.Parameters[6].Value = Value6;
			long Value7 = _DownloadError ? 1 : 0;
			Cmd.Parameters[7].Value = Value7;
			long Value8 = _NeedsCopiedToDirectories ? 1 : 0;
			Cmd.Parameters[8].Value = Value8;
			long Value9 = _NeedsCopiedFromDirectories ? 1 : 0;
			Cmd.Parameters[9].Value = Value9;
			long Value10 = _CopyingToDirectories ? 1 : 0;
			Cmd.Parameters[10].Value = Value10;
			long Value11 = _CopyingFromDirectories ? 1 : 0;
			Cmd.Parameters[11].Value = Value11;
			long Value12 = _CopyToDirectoriesError ? 1 : 0;
			Cmd.Parameters[12].Value = Value12;
			long Value13 = _CopyFromDirectoriesError ? 1 : 0;
			Cmd.Parameters[13].Value = Value13;
			Cmd.Parameters[14].Value = _FileSize;

			// The row is written at once; the wrapper's owner decides any transaction or batching
			// around repeated calls.
			Cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Same write as FastInsert2, but the wrapper must be a CommandWrapper3SQLite whose Cmd1
		/// already exists, since this method never creates or disposes the command. With
		/// CreateParameters true it clears that command's parameters and resets its text; with
		/// false it only refills the values set up by an earlier call.
		/// </summary>
		public void FastInsert3(ICommandWrapper commandWrapper, bool CreateParameters)
		{
			CommandWrapper3SQLite ctmp = (CommandWrapper3SQLite)commandWrapper;
			SQLiteCommand Cmd = ctmp.Cmd1;
			if (CreateParameters)
			{
				// Clearing first keeps the parameter count at fifteen when the same command is set
				// up more than once, so the indexes below keep pointing at the intended columns.
				Cmd.Parameters.Clear();

				string SQLQuery = "INSERT OR REPLACE INTO filesynccachedfiles (";
				SQLQuery += "sha1checksum,downloading,downloaded,needsuploaded,uploading,uploaded,uploaderror,downloaderror,needscopiedtodirectories,needscopiedfromdirectories,copyingtodirectories,copyingfromdirectories,copytodirectorieserror,copyfromdirectorieserror,filesize) VALUES (@sha1checksum,@downloading,@downloaded,@needsuploaded,@uploading,@uploaded,@uploaderror,@downloaderror,@needscopiedtodirectories,@needscopiedfromdirectories,@copyingtodirectories,@copyingfromdirectories,@copytodirectorieserror,@copyfromdirectorieserror,@filesize);";

				Cmd.CommandText = SQLQuery;


				SQLiteParameter Sha1ChecksumDBParam = Cmd.CreateParameter();
				SQLiteParameter DownloadingDBParam = Cmd.CreateParameter();
				SQLiteParameter DownloadedDBParam = Cmd.CreateParameter();
				SQLiteParameter NeedsUploadedDBParam = Cmd.CreateParameter();
				SQLiteParameter UploadingDBParam = Cmd.CreateParameter();
				SQLiteParameter UploadedDBParam = Cmd.CreateParameter();
				SQLiteParameter UploadErrorDBParam = Cmd.CreateParameter();
				SQLiteParameter DownloadErrorDBParam = Cmd.CreateParameter();
				SQLiteParameter NeedsCopiedToDirectoriesDBParam = Cmd.CreateParameter();
				SQLiteParameter NeedsCopiedFromDirectoriesDBParam = Cmd.CreateParameter();
				SQLiteParameter CopyingToDirectoriesDBParam = Cmd.CreateParameter();
				SQLiteParameter CopyingFromDirectoriesDBParam = Cmd.CreateParameter();
				SQLiteParameter CopyToDirectoriesErrorDBParam = Cmd.CreateParameter();
				SQLiteParameter CopyFromDirectoriesErrorDBParam = Cmd.CreateParameter();
				SQLiteParameter FileSizeDBParam = Cmd.CreateParameter();

				Sha1ChecksumDBParam.ParameterName = "@sha1checksum";
				DownloadingDBParam.ParameterName = "@downloading";
				DownloadedDBParam.ParameterName = "@downloaded";
				NeedsUploadedDBParam.ParameterName = "@needsuploaded";
				UploadingDBParam.ParameterName = "@uploading";
				UploadedDBParam.ParameterName = "@uploaded";
				UploadErrorDBParam.ParameterName = "@uploaderror";
				DownloadErrorDBParam.ParameterName = "@downloaderror";
				NeedsCopiedToDirectoriesDBParam.ParameterName = "@needscopiedtodirectories";
				NeedsCopiedFromDirectoriesDBParam.ParameterName = "@needscopiedfromdirectories";
				CopyingToDirectoriesDBParam.ParameterName = "@copyingtodirectories";
				CopyingFromDirectoriesDBParam.ParameterName = "@copyingfromdirectories";
				CopyToDirectoriesErrorDBParam.ParameterName = "@copytodirectorieserror";
				CopyFromDirectoriesErrorDBParam.ParameterName = "@copyfromdirectorieserror";
				FileSizeDBParam.ParameterName = "@filesize";

				Cmd.Parameters.Add(Sha1ChecksumDBParam);
				Cmd.Parameters.Add(DownloadingDBParam);
				Cmd.Parameters.Add(DownloadedDBParam);
				Cmd.Parameters.Add(NeedsUploadedDBParam);
				Cmd.Parameters.Add(UploadingDBParam);
				Cmd.Parameters.Add(UploadedDBParam);
				Cmd.Parameters.Add(UploadErrorDBParam);
				Cmd.Parameters.Add(DownloadErrorDBParam);
				Cmd.Parameters.Add(NeedsCopiedToDirectoriesDBParam);
				Cmd.Parameters.Add(NeedsCopiedFromDirectoriesDBParam);
				Cmd.Parameters.Add(CopyingToDirectoriesDBParam);
				Cmd.Parameters.Add(CopyingFromDirectoriesDBParam);
				Cmd.Parameters.Add(CopyToDirectoriesErrorDBParam);
				Cmd.Parameters.Add(CopyFromDirectoriesErrorDBParam);
				Cmd.Parameters.Add(FileSizeDBParam);
			}

			// Same positional mapping as in FastInsert2, and it depends in the same way on the Add
			// order above.
			Cmd.Parameters[0].Value = _SHA1Checksum;
			long Value1 = _Downloading ? 1 : 0;
			Cmd.Parameters[1].Value = Value1;
			long Value2 = _Downloaded ? 1 : 0;
			Cmd.Parameters[2].Value = Value2;
			long Value3 = _NeedsUploaded ? 1 : 0;
			Cmd.Parameters[3].Value = Value3;
			long Value4 = _Uploading ? 1 : 0;
			Cmd.Parameters[4].Value = Value4;
			long Value5 = _Uploaded ? 1 : 0;
			Cmd.Parameters[5].Value = Value5;
			long Value6 = _UploadError ? 1 : 0;
			Cmd.Parameters[6].Value = Value6;
			long Value7 = _DownloadError ? 1 : 0;
			Cmd.Parameters[7].Value = Value7;
			long Value8 = _NeedsCopiedToDirectories ? 1 : 0;
			Cmd.Parameters[8].Value = Value8;
			long Value9 = _NeedsCopiedFromDirectories ? 1 : 0;
			Cmd.Parameters[9].Value = Value9;
			long Value10 = _CopyingToDirectories ? 1 : 0;
			Cmd.Parameters[10].Value = Value10;
			long Value11 = _CopyingFromDirectories ? 1 : 0;
			Cmd.Parameters[11].Value = Value11;
			long Value12 = _CopyToDirectoriesError ? 1 : 0;
			Cmd.Parameters[12].Value = Value12;
			long Value13 = _CopyFromDirectoriesError ? 1 : 0;
			Cmd.Parameters[13].Value = Value13;
			Cmd.Parameters[14].Value = _FileSize;

			Cmd.ExecuteNonQuery();
		}

        /// <summary>
        /// Orders rows by table name alone, compared with StringLogicalComparer. Two instances of
        /// this class always compare equal whatever their checksums, because TableName is the same
        /// fixed string for both.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
		/// <summary>
		/// Same table-name ordering for rows handled through the FastUpdate3 interface.
		/// </summary>
		public int CompareTo(IBaseRow_FastUpdate3 baserow2)
		{
			return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
		}
	}
}
