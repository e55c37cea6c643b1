/*
 * Loads, creates, saves and clears topic history records in the database the data context exposes
 * as FileSyncDBInfo. The records are FileSyncTopicHistory_Desktop objects that load and save
 * themselves; the repository binds each one to that database and forwards the calls.
 * FileSyncTopicHistories asks the topic repository for every history of a file's topic that shares
 * the path of the file's own history entry. Clearing the table runs inside SqliteDatabaseLocker
 * before a connection is opened.
 */
using System.Data.SQLite;
using CropRecordsClientDB.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB.Models.FileSync
{
    [SRRepo]
    public class FileSyncTopicHistoryRepository_Desktop : IFileSyncTopicHistoryRepository
    {
        private CRDataContext _dataContext;
        private IFileSyncTopicRepository _fileSyncTopicRepository;

        public FileSyncTopicHistoryRepository_Desktop(
            CRDataContext dataContext,
            IFileSyncTopicRepository fileSyncTopicRepository)
        {
            this._dataContext = dataContext;
            this._fileSyncTopicRepository = fileSyncTopicRepository;
        }

        /// <summary>
        /// The object is returned as Load left it. Callers check ExistsInDatabase before trusting
        /// its contents, as FileSyncTopicHistories does.
        /// </summary>
        public async Task<IFileSyncTopicHistory> GetByID(Guid id)
        {
            FileSyncTopicHistory_Desktop fsth = new FileSyncTopicHistory_Desktop(this._dataContext.FileSyncDBInfo);
            await fsth.Load(id).ConfigureAwait(false);
            return fsth;
        }

        /// <summary>
        /// The new object is bound to the database, but nothing is written until Save is called.
        /// </summary>
        public IFileSyncTopicHistory CreateNew()
        {
            return new FileSyncTopicHistory_Desktop(this._dataContext.FileSyncDBInfo);
        }

        public async Task Save(IFileSyncTopicHistory fileSyncTopicHistory)
        {
            // Only the desktop type can save itself, so any other IFileSyncTopicHistory
            // implementation is ignored without error.
            FileSyncTopicHistory_Desktop? fsthd = fileSyncTopicHistory as FileSyncTopicHistory_Desktop;
            if(fsthd != null)
            {
                await fsthd.Save();
            }
        }

        /// <summary>
        /// Example: if the file's history entry has path A, the result is every history of the
        /// file's topic whose FilePathApp equals A. When that entry is not in the database, the
        /// list is empty.
        /// </summary>
        public async Task<List<IFileSyncTopicHistory>> FileSyncTopicHistories(IFileSyncFile fileSyncFile)
        {
            List<IFileSyncTopicHistory> retval = new List<IFileSyncTopicHistory>();

            IFileSyncTopicHistory fsth = await this.GetByID(fileSyncFile.FileSyncTopicHistoryID).ConfigureAwait(false);
            if(fsth.ExistsInDatabase == true)
            {
                FilePathApp fp = fsth.FilePathApp;
                IFileSyncTopic topic = await _fileSyncTopicRepository.GetByID(fileSyncFile.FileSyncTopicID).ConfigureAwait(false);
                List<IFileSyncTopicHistory> fsths = await _fileSyncTopicRepository.GetFileSyncTopicHistories(topic).ConfigureAwait(false);
                retval = fsths.Where(fsth => fsth.FilePathApp == fp).ToList();
            }
            return retval;
        }

        public async Task DeleteAllFileSyncTopicHistories()
        {
            // The delete runs inside the locker callback rather than directly, wrapped the same
            // way as the other database work here.
            await SqliteDatabaseLocker.LockDatabaseAsync(() => {
                DeleteAllFileSyncTopicHistoriesQuery();
            }).ConfigureAwait(false);
        }

        private void DeleteAllFileSyncTopicHistoriesQuery()
        {
            // There is no WHERE clause, so every history row of every topic is removed.
            DBInfo dbinfo = _dataContext.FileSyncDBInfo;
            string delete = "DELETE FROM filesynctopichistories";
            using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(delete, conn))
                {
                    conn.Open();
                    cmd.ExecuteNonQuery();

                }
                conn.Close();
            }
        }
    }
}
