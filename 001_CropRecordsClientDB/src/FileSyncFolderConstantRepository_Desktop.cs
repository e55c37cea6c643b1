/*
 * Reads file-sync folder constants from the SQLite database named by DataContext.FileSyncDBInfo:
 * all of them, one by name as an object, or one by name as its value string. Each public async
 * method runs a private synchronous query inside SqliteDatabaseLocker.LockDatabaseAsync. The query
 * writes into a captured local, which is returned once the await finishes. Each query opens a
 * fresh connection and turns rows into FileSyncFolderConstant_Desktop objects through
 * LoadFromDataRow. Every object gets the same DBInfo, so its later Save, Delete or Reload calls
 * reach the same database. GetByID and CreateNew leave the database work to the object itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
	/// <summary>
	/// FileSyncFolderConstantRepository
	/// </summary>
	[SRDISingletonAsInterfaces]
	public class FileSyncFolderConstantRepository_Desktop : IFileSyncFolderConstantRepository
	{
        /// <summary>
        /// Only its FileSyncDBInfo is used, and each query reads it at call time rather than
        /// copying it here.
        /// </summary>
        private CRDataContext DataContext;

        public FileSyncFolderConstantRepository_Desktop(CRDataContext dataContext)
        {
            DataContext = dataContext;
        }

        /// <summary>
        /// Get a FileSyncFolderConstant By ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<IFileSyncFolderConstant> GetByID(Guid id)
        {
            // Load takes the database lock itself, so none is taken here. An unknown or empty id
            // still returns an object, cleared by Load, with ExistsInDatabase false, so callers
            // must check that flag rather than test for null.
            FileSyncFolderConstant_Desktop fsfc = new FileSyncFolderConstant_Desktop(DataContext.FileSyncDBInfo);
            await fsfc.Load(id).ConfigureAwait(false);
            return fsfc;
        }

        /// <summary>
        /// Create a new FileSyncFolderConstant
        /// </summary>
        /// <returns></returns>
        public IFileSyncFolderConstant CreateNew()
        {
            // The new object has an empty id and ExistsInDatabase false; its first Save assigns a
            // fresh GUID and inserts a row.
            return new FileSyncFolderConstant_Desktop(DataContext.FileSyncDBInfo);
        }

        /// <summary>
        /// Get all FileSyncFolderConstants
        /// </summary>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<List<IFileSyncFolderConstant>> FileSyncFolderConstants()
        {
            List<IFileSyncFolderConstant> retval = new List<IFileSyncFolderConstant>();
            // The lambda replaces retval with the list built by the locked query, and the value is
            // read only after the await completes.
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = FileSyncFolderConstantsQuery();
            }).ConfigureAwait(false);
            return retval;
        }

        private List<IFileSyncFolderConstant> FileSyncFolderConstantsQuery()
        {
            List<IFileSyncFolderConstant> retval = new List<IFileSyncFolderConstant>();
            DBInfo dbInfo = DataContext.FileSyncDBInfo;
            
            string sql = "SELECT * FROM filesyncfolderconstants";
            using (SQLiteConnection cn = new SQLiteConnection(dbInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmd))
                    {
                        DataTable resultTable = new DataTable();
                        dataAdapter.Fill(resultTable);

                        // An empty table skips the loop, so the result is an empty list, not null.
                        if (resultTable != null && resultTable.Rows.Count > 0)
                        {
                            foreach (DataRow dr in resultTable.Rows)
                            {
                                // Each row gets its own object sharing dbInfo; LoadFromDataRow
                                // marks it as existing in the database.
                                FileSyncFolderConstant_Desktop FileSyncFolderConstant = new FileSyncFolderConstant_Desktop(dbInfo);
                                FileSyncFolderConstant.LoadFromDataRow(dr);

                                retval.Add(FileSyncFolderConstant);
                            }
                        }
                    }

                    cmd.Dispose();
                }

                cn.Close();
            }
            return retval;
        }

        public async System.Threading.Tasks.Task<IFileSyncFolderConstant> GetFolderConstantByName(string ConstantName)
        {
            // Stays null when no row has this name or the matched row's id is Guid.Empty.
            IFileSyncFolderConstant retval = null;
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetFolderConstantByNameQuery(ConstantName);
            }).ConfigureAwait(false);
            return retval;
        }

        private IFileSyncFolderConstant GetFolderConstantByNameQuery(string ConstantName)
        {
            IFileSyncFolderConstant retval = null;
            DBInfo dbInfo = DataContext.FileSyncDBInfo;
            string sql = "SELECT * FROM filesyncfolderconstants WHERE (folderconstantname=@folderconstantname);";
            using (SQLiteConnection cn = new SQLiteConnection(dbInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@folderconstantname", ConstantName);

                    using (DataTable resultTable = new DataTable())
                    {
                        using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmd))
                        {
                            dataAdapter.Fill(resultTable);

                            if (resultTable != null && resultTable.Rows.Count > 0)
                            {
                                // Only the first returned row is used; the query has no ORDER BY,
                                // so when several rows share a name SQLite decides which one comes
                                // first.
                                DataRow dr = resultTable.Rows[0];
                                // A row whose stored id is Guid.Empty is treated as no match, and
                                // the method returns null for it.
                                if ((Guid)dr["filesyncfolderconstantid"] != Guid.Empty)
                                {
                                    FileSyncFolderConstant_Desktop FileSyncFolderConstant = new FileSyncFolderConstant_Desktop(dbInfo);
                                    FileSyncFolderConstant.LoadFromDataRow(dr);

                                    // LoadFromDataRow has just set ExistsInDatabase to true, so
                                    // any row that passes the id check is returned.
                                    if (FileSyncFolderConstant.ExistsInDatabase)
                                    {
                                        retval = FileSyncFolderConstant;
                                    }
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            return retval;
        }
        
        public async System.Threading.Tasks.Task<string> GetFolderConstant(string ConstantName)
        {
            // The empty string is returned when no row matches, so a caller cannot tell a missing
            // constant from one stored with an empty value.
            string retval = "";
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetFolderConstantQuery(ConstantName);
            }).ConfigureAwait(false);
            return retval;
        }

        private string GetFolderConstantQuery(string ConstantName)
        {
            string retval = "";
            DBInfo dbInfo = DataContext.FileSyncDBInfo;
            string sql = "SELECT * FROM filesyncfolderconstants WHERE (folderconstantname=@folderconstantname);";
            using (SQLiteConnection cn = new SQLiteConnection(dbInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@folderconstantname", ConstantName);

                    using (DataTable resultTable = new DataTable())
                    {
                        using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmd))
                        {
                            dataAdapter.Fill(resultTable);

                            // No Guid.Empty check is made here, unlike
                            // GetFolderConstantByNameQuery, so a row with an empty id still yields
                            // its value.
                            if (resultTable != null && resultTable.Rows.Count > 0)
                            {
                                DataRow dr = resultTable.Rows[0];
                                FileSyncFolderConstant_Desktop FileSyncFolderConstant = new FileSyncFolderConstant_Desktop(dbInfo);
                                FileSyncFolderConstant.LoadFromDataRow(dr);

                                if (FileSyncFolderConstant.ExistsInDatabase)
                                {
                                    // LoadFromDataRow wrapped the stored text in a FilePathApp,
                                    // and the result is that object's ToString form.
                                    retval = FileSyncFolderConstant.FolderConstantValue.ToString();
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            return retval;
        }
    }
}
