/*
 * Maps one row of filesyncfolderconstants to an object holding its id, name and folder value, and
 * loads, saves and deletes that row. Load and Reload read the row by id and clear the object when
 * nothing is found. LoadFromDataRow fills the object from a row the caller has already fetched.
 * Save gives an empty id a new GUID, checks whether the row exists, then updates or inserts it.
 * Each database step runs in its own SqliteDatabaseLocker.LockDatabaseAsync call on a fresh
 * connection from the stored DBInfo. ExistsInDatabase tracks whether the object matches a stored
 * row.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;


namespace CropRecordsClientDB
{
    public class FileSyncFolderConstant_Desktop : IFileSyncFolderConstant
    {

        #region variables
        /// <summary>
        /// The filesyncfolderconstantid field.
        /// </summary>
        private Guid _FileSyncFolderConstantID = Guid.Empty;
        /// <summary>
        /// The folderconstantname field.
        /// </summary>
        private String _FolderConstantName = "";
        /// <summary>
        /// The folderconstantvalue field.
        /// </summary>
        private FilePathApp _FolderConstantValue = new FilePathApp("");
        /// <summary>
        /// Does the current record exist in the database?
        /// </summary>
        private bool _ExistsInDatabase = false;
        /// <summary>
        /// FileSyncDBInfo
        /// </summary>
        private DBInfo _FileSyncDBInfo;
        #endregion

        #region getters/setters
        /// <summary>
        /// Every query opens its connection from this DBInfo's ConnectionString, so it must be set,
        /// through the constructor or here, before Load, Save or Delete.
        /// </summary>
        public DBInfo FileSyncDBInfo
        {
            get
            {
                return _FileSyncDBInfo;
            }
            set
            {
                _FileSyncDBInfo = value;
            }
        }

        public Guid FileSyncFolderConstantID
        {
            get
            {
                return _FileSyncFolderConstantID;
            }
            set
            {
                _FileSyncFolderConstantID = value;
            }
        }

        public String FolderConstantName
        {
            get
            {
                return _FolderConstantName;
            }
            set
            {
                _FolderConstantName = value;
            }
        }

		public FilePathApp FolderConstantValue
		{
			get
			{
				return _FolderConstantValue;
			}
			set
			{
				_FolderConstantValue = value;
			}
		}

		/// <summary>
		/// LoadFromDataRow, a finished update and a finished insert set this true; Load sets it
		/// false before querying, and Clear sets it false.
		/// </summary>
		public bool ExistsInDatabase
        {
            get
            {
                return _ExistsInDatabase;
            }
            set
            {
                _ExistsInDatabase = value;
            }
        }

        #endregion

        #region constructors
        public FileSyncFolderConstant_Desktop(DBInfo fileSyncDBInfo)
        {
            _FileSyncDBInfo = fileSyncDBInfo;
        }
        #endregion

        /// <summary>
        /// Reload
        /// </summary>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<bool> Reload()
        {
            // Reloads whatever id the object holds now. After a failed load or a Delete that id is
            // Guid.Empty, so Reload returns false and the object stays cleared.
            return await Load(_FileSyncFolderConstantID).ConfigureAwait(false);
        }
        
        /// <summary>
        /// Load from database.
        /// </summary>
        /// <param name="IDToLoad">The ID of the FileSyncFolderConstant to load.</param>
        public async System.Threading.Tasks.Task<bool> Load(Guid IDToLoad)
        {
            // The id is stored before querying because LoadQuery tests this field, not its
            // argument, for Guid.Empty.
            _FileSyncFolderConstantID = IDToLoad;
            _ExistsInDatabase = false;
            bool Retval = false;
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                Retval = LoadQuery(IDToLoad);
            }).ConfigureAwait(false);
            // On a miss, Clear also wipes the id just stored. For example, Load(Guid.Empty) or
            // Load of an absent id returns false with every field back at its default.
            if (!Retval)
            {
                Clear();
            }
            return Retval;
        }

        private bool LoadQuery(Guid IDToLoad)
        {
            _ExistsInDatabase = false;
            bool retval = false;
            // An empty id skips the database entirely, so the method returns false.
            if (_FileSyncFolderConstantID != Guid.Empty)
            {
                string sql = "SELECT * FROM filesyncfolderconstants WHERE filesyncfolderconstantid=@filesyncfolderconstantid";
                using (SQLiteConnection cn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@filesyncfolderconstantid", IDToLoad);
                        using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmd))
                        {
                            DataTable resultTable = new DataTable();
                            dataAdapter.Fill(resultTable);

                            // Only the first row is read, and LoadFromDataRow then overwrites the
                            // id with the stored value.
                            if (resultTable != null && resultTable.Rows.Count > 0)
                            {
                                _ExistsInDatabase = true;
                                DataRow dr = resultTable.Rows[0];

                                LoadFromDataRow(dr);

                                retval = true;
                            }
                        }
                    }
                    cn.Close();
                }
            }
            return retval;
        }

        /// <summary>
        /// Load FileSyncFolderConstant from DataRow.
        /// </summary>
        /// <param name="dr1">row</param>
        public void LoadFromDataRow(DataRow dr1)
        {
            // The cast expects the column to come back as a Guid; a DBNull or a value of another
            // type throws InvalidCastException here.
            _FileSyncFolderConstantID = (Guid)dr1["filesyncfolderconstantid"];
            _FolderConstantName = dr1["folderconstantname"].ToString();
            _FolderConstantValue = new FilePathApp(dr1["folderconstantvalue"].ToString());
            // Set true without any query, because the row passed in stands as proof that the
            // record exists.
            _ExistsInDatabase = true;
        }

        /// <summary>
        /// Clear the current object
        /// </summary>
        private void Clear()
        {
            // FileSyncDBInfo is kept, so the cleared object can still be loaded or saved.
            _FileSyncFolderConstantID = Guid.Empty;
            _FolderConstantName = "";
            _FolderConstantValue = new FilePathApp("");
            _ExistsInDatabase = false;
        }

        /// <summary>
        /// Save the current FileSyncFolderConstant
        /// </summary>
        public async System.Threading.Tasks.Task Save()
        {
            // Trace: an object from CreateNew has id Guid.Empty and gets a new GUID here.
            // SaveQuery then finds no row, so InsertNew adds one.
            if (_FileSyncFolderConstantID == Guid.Empty)
            {
                _FileSyncFolderConstantID = Guid.NewGuid();
            }
            bool AlreadyExists = false;
            // The existence check and the later update or insert each take the lock separately, so
            // the lock is released between them.
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                AlreadyExists = SaveQuery();
            }).ConfigureAwait(false);
            if (AlreadyExists)
            {
                await UpdateSaved().ConfigureAwait(false);
                return;
            }

            await InsertNew().ConfigureAwait(false);
            return;
        }

        private bool SaveQuery()
        {
            bool _AlreadyExists = false;
            // Only the id column is selected, since the check needs only to know whether a row is
            // present.
            string sql = "SELECT filesyncfolderconstantid FROM filesyncfolderconstants WHERE filesyncfolderconstantid=@filesyncfolderconstantid";
            using (SQLiteConnection cn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    cn.Open();
                    cmd.Parameters.AddWithValue("@filesyncfolderconstantid", _FileSyncFolderConstantID);
                    using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmd))
                    {
                        DataTable resultTable = new DataTable();
                        dataAdapter.Fill(resultTable);

                        if (resultTable != null && resultTable.Rows.Count > 0)
                        {
                            _AlreadyExists = true;
                        }
                    }
                }
                cn.Close();
            }
            return _AlreadyExists;
        }

        private async System.Threading.Tasks.Task UpdateSaved()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                UpdateSavedQuery();
            }).ConfigureAwait(false);
        }

        private void UpdateSavedQuery()
        {
            string sql = "update filesyncfolderconstants SET folderconstantname=@folderconstantname,folderconstantvalue=@folderconstantvalue WHERE filesyncfolderconstantid=@filesyncfolderconstantid";
            using (SQLiteConnection cn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@folderconstantname", _FolderConstantName);
                    cmd.Parameters.AddWithValue("@folderconstantvalue", _FolderConstantValue);
                    cmd.Parameters.AddWithValue("@filesyncfolderconstantid", _FileSyncFolderConstantID);

                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
            // Set after the statement runs, whether or not a row matched the id, because the count
            // from ExecuteNonQuery is not checked.
            _ExistsInDatabase = true;
        }

        private async System.Threading.Tasks.Task InsertNew()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                InsertNewQuery();
            }).ConfigureAwait(false);
        }

        private void InsertNewQuery()
        {
            string sql = "insert into filesyncfolderconstants(filesyncfolderconstantid,folderconstantname,folderconstantvalue) VALUES(@filesyncfolderconstantid,@folderconstantname,@folderconstantvalue)";
            using (SQLiteConnection cn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@filesyncfolderconstantid", _FileSyncFolderConstantID);
                    cmd.Parameters.AddWithValue("@folderconstantname", _FolderConstantName);
                    cmd.Parameters.AddWithValue("@folderconstantvalue", _FolderConstantValue);

                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
            // Reached only when ExecuteNonQuery returns without throwing, so the object is then
            // marked as stored.
            _ExistsInDatabase = true;
        }


        /// <summary>
        /// Delete the current FileSyncFolderConstant
        /// </summary>
        public async System.Threading.Tasks.Task Delete()
        {
            // Deletes by the current id. An id with no row deletes nothing but still clears the
            // object.
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                DeleteQuery();
            }).ConfigureAwait(false);
        }

        private void DeleteQuery()
        {
            string sql = "DELETE FROM filesyncfolderconstants WHERE filesyncfolderconstantid=@filesyncfolderconstantid";
            using (SQLiteConnection cn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    cn.Open();
                    cmd.Parameters.AddWithValue("@filesyncfolderconstantid", _FileSyncFolderConstantID);

                    cmd.ExecuteNonQuery();

                    // Clear resets the id to Guid.Empty, so a later Save on this object inserts a
                    // new row under a fresh GUID instead of restoring the old one.
                    Clear();
                }
                cn.Close();
            }
        }
    }
}
