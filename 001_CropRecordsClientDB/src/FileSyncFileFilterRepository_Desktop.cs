/*
 * Desktop file-filter repository over the filesyncfilefilters table, deriving from
 * FileSyncFileFilterRepositoryBase and passing it the topic repository. It hands out
 * FileSyncFileFilter_Desktop objects tied to the context's FileSyncDBInfo. These can be one loaded
 * by ID, a blank one, or one per row read under SqliteDatabaseLocker.LockDatabaseAsync.
 */
using CropRecordsClientDB.Database;
using CropRecordsClientDB.Models.FileSync;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingletonAsInterfaces]
    public class FileSyncFileFilterRepository_Desktop : FileSyncFileFilterRepositoryBase
    {
        CRDataContext _dataContext;

        public FileSyncFileFilterRepository_Desktop(
            CRDataContext dataContext, 
            IFileSyncTopicRepository fileSyncTopicRepository) 
            : base(fileSyncTopicRepository)
        {
            _dataContext = dataContext;
        }
        /// <summary>
        /// The result of Load is discarded, so this returns the object whether or not a row
        /// matched.
        /// </summary>
        public async override Task<IFileSyncFileFilter> GetByID(Guid id)
        {
            var fsff = new FileSyncFileFilter_Desktop(_dataContext.FileSyncDBInfo);
            await fsff.Load(id).ConfigureAwait(false);
            return fsff;
        }
        public override IFileSyncFileFilter CreateNew()
        {
            return new FileSyncFileFilter_Desktop(_dataContext.FileSyncDBInfo);
        }

        public async override Task<List<IFileSyncFileFilter>> FileSyncFileFilters()
        {
            List<IFileSyncFileFilter> retval = new List<IFileSyncFileFilter>();
            // The lambda assigns the captured retval, which is read only after the await
            // completes.
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = FileSyncFileFiltersQuery();
            }).ConfigureAwait(false);
            return retval;
        }

        List<IFileSyncFileFilter> FileSyncFileFiltersQuery()
        {

            List<IFileSyncFileFilter> retval = new List<IFileSyncFileFilter>();
            var dbinfo1 = _dataContext.FileSyncDBInfo;

            // There is no ORDER BY, so the filters come back in SQLite's row order.
            string sqlstring = "SELECT * from filesyncfilefilters";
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

                            // Unlike the cache-directory listing, no row is skipped here: every
                            // row becomes a filter, including one with an empty ID.
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (System.Data.DataRow dr1 in dt.Rows)
                                {
                                    // Each filter gets dbinfo1, the same DBInfo whose connection
                                    // string was used for this read.
                                    var newFilter = new FileSyncFileFilter_Desktop(dbinfo1);
                                    newFilter.LoadFromDataRow(dr1);
                                    retval.Add(newFilter);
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
