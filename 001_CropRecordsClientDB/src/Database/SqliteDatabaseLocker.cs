/*
 * Runs a caller's action while holding the same DatabaseLocker type lock the repositories take
 * around their SQLite work.
 */
using System;
using System.Data.SQLite;
using System.Threading.Tasks;

namespace CropRecordsClientDB.Database
{
    public static class SqliteDatabaseLocker
    {
        /// <summary>
        /// This runs synchronously despite its signature; the returned task is already complete
        /// when it comes back.
        /// </summary>
        public static async Task LockDatabaseAsync(Action action)
        {
            lock (typeof(DatabaseLocker))
            {
                action();
            }
        }

        public static void LockDatabase(Action action)
        {
            lock (typeof(DatabaseLocker))
            {
                action();
            }
        }
    }
}
