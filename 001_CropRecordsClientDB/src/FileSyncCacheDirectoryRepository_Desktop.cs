/*
 * Hands out FileSyncCacheDirectory_Desktop objects tied to the context's FileSyncDBInfo. It can
 * return one loaded by ID, a blank one, or one object for each row of filesynccachedirectories.
 * The listing query runs under SqliteDatabaseLocker.LockDatabaseAsync on a new connection. Each
 * directory object then fills itself from its own DataRow, so the column mapping is kept in that
 * class.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingletonAsInterfaces]
    public class FileSyncCacheDirectoryRepository_Desktop : IFileSyncCacheDirectoryRepository
    {
        CRDataContext _dataContext;
        public FileSyncCacheDirectoryRepository_Desktop(CRDataContext dataContext)
        {
            _dataContext = dataContext;

        }

        /// <summary>
        /// Always returns an object, even when no row matches. In that case Load clears it, so the
        /// result has an empty FileSyncCacheDirectoryID and ExistsInDatabase false, and the caller
        /// must check for this.
        /// </summary>
        public async Task<IFileSyncCacheDirectory> GetByID(Guid id)
        {
            var fileSyncCacheDir = new FileSyncCacheDirectory_Desktop(_dataContext.FileSyncDBInfo);
            await fileSyncCacheDir.Load(id).ConfigureAwait(false);
            return fileSyncCacheDir;
        }

        /// <summary>
        /// The new object starts with an empty ID; its first Save assigns a Guid and inserts the
        /// row.
        /// </summary>
        public IFileSyncCacheDirectory CreateNew()
        {
            return new FileSyncCacheDirectory_Desktop(_dataContext.FileSyncDBInfo);
        }

        public async Task<List<IFileSyncCacheDirectory>> FileSyncCacheDirectories()
        {
            List<IFileSyncCacheDirectory> retval = new List<IFileSyncCacheDirectory>();
            // The lambda assigns the captured retval, which is read only after the await
            // completes.
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = FileSyncCacheDirectoriesQuery();
            }).ConfigureAwait(false);
            return retval;
        }

        List<IFileSyncCacheDirectory> FileSyncCacheDirectoriesQuery()
        {

            List<IFileSyncCacheDirectory> retval = new List<IFileSyncCacheDirectory>();



            // There is no ORDER BY, so SQLite decides the row order; SortOrder is loaded but not
            // used for ordering here.
            string sqlstring = "SELECT * from filesynccachedirectories";
            var dbinfo1 = _dataContext.FileSyncDBInfo;
            using (var cn = new System.Data.SQLite.SQLiteConnection(dbinfo1.ConnectionString))
            {
                cn.Open();
                using (var cmd = new System.Data.SQLite.SQLiteCommand(sqlstring, cn))
                {
                    using (var dt = new System.Data.DataTable())
                    {
                        using (var adapter = new SRSQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (System.Data.DataRow dr1 in dt.Rows)
                                {
                                    // Rows whose key is Guid.Empty are skipped. The cast throws
                                    // InvalidCastException if the column value is not a boxed
                                    // Guid, for example DBNull.
                                    if ((Guid)dr1["filesynccachedirectoryid"] != Guid.Empty)
                                    {
                                        var newFileSyncCacheDirectory = new FileSyncCacheDirectory_Desktop(dbinfo1);
                                        newFileSyncCacheDirectory.LoadFromDataRow(dr1);
                                        retval.Add(newFileSyncCacheDirectory);
                                    }
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            return (retval);
        }
    }
}
