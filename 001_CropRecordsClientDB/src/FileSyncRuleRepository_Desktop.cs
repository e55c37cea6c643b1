/*
 * Reads and seeds the file sync rules stored in the filesyncrules table of the database named by
 * the data context's FileSyncDBInfo. Single rules are loaded and created through
 * FileSyncRule_Desktop. The list queries here select rows by their filesyncruletype value and
 * return either the raw filesyncruledetails strings or FileSyncRule_Desktop objects built from
 * each row. Every query opens its own SQLiteConnection and runs as a synchronous delegate handed
 * to SqliteDatabaseLocker.LockDatabaseAsync, with the result passed out through a captured local.
 * CreateStandardRules adds three fixed, locked rules only when their IDs are not already in the
 * table, so it can be called repeatedly.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;

using CropRecordsPCL.Models.FileSync;
using CropRecordsClientDB.Database;
using CropRecordsPCL;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;


namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class FileSyncRuleRepository_Desktop : IFileSyncRuleRepository
    {
        /// <summary>
        /// Supplies FileSyncDBInfo, whose connection string every query here uses and which every
        /// rule object created here is given.
        /// </summary>
        private readonly CRDataContext _DataContext;

        public FileSyncRuleRepository_Desktop(CRDataContext dataContext)
            => _DataContext = dataContext;
        /// <summary>
        /// A rule object is returned even when no row matches. In that case Load leaves it cleared,
        /// with an empty ID and ExistsInDatabase false, so callers must check ExistsInDatabase
        /// rather than null.
        /// </summary>
        public async Task<IFileSyncRule> GetByID(System.Guid id)
        {
            var fileSyncRule = new FileSyncRule_Desktop(_DataContext.FileSyncDBInfo);
            await fileSyncRule.Load(id).ConfigureAwait(false);
            return fileSyncRule;
        }

        /// <summary>
        /// Builds an unsaved rule bound to the same database. Nothing is written until Save is
        /// called on it, and Save assigns a new GUID if the ID is still empty.
        /// </summary>
        public IFileSyncRule CreateNew() => new FileSyncRule_Desktop(_DataContext.FileSyncDBInfo);

        /// <summary>
        /// The five public exclusion lists differ only in the filesyncruletype string they pass.
        /// That string must match the stored type text, or the list comes back empty.
        /// </summary>
        public async Task<List<string>> FileSyncDirectoryNameExclusions() =>
            await FileSyncExclusionsByType("DirectoryNameExclusion").ConfigureAwait(false);

        public async Task<List<string>> FileSyncDirectoryPathExclusions() =>
            await FileSyncExclusionsByType("DirectoryPathExclusion").ConfigureAwait(false);

        public async Task<List<string>> FileSyncFileNameExclusions() =>
            await FileSyncExclusionsByType("FileNameExclusion").ConfigureAwait(false);


        public async Task<List<string>> FileSyncFilePathExclusions() =>
            await FileSyncExclusionsByType("FilePathExclusion").ConfigureAwait(false);

        public async Task<List<string>> FileSyncFileExtensionExclusions() =>
            await FileSyncExclusionsByType("FileExtensionExclusion").ConfigureAwait(false);

        /// <summary>
        /// retval starts as an empty list and is replaced inside the delegate by the list the query
        /// builds. The delegate's work is awaited before retval is returned.
        /// </summary>
        private async Task<List<string>> FileSyncExclusionsByType(string fileSyncRuleType)
        {
            var retval = new List<string>();
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = FileSyncExclusionsByTypeQuery(fileSyncRuleType);
            }).ConfigureAwait(false);
            return retval;
        }

        private List<string> FileSyncExclusionsByTypeQuery(string fileSyncRuleType)
        {
            var retval = new List<string>();
            var dbInfo = _DataContext.FileSyncDBInfo;

            // Only the details column is selected. There is no ORDER BY, so the order is whatever
            // SQLite returns, and duplicate details values are all kept.
            var sqlqy = "SELECT filesyncruledetails from filesyncrules WHERE filesyncruletype=@filesyncruletype";
            using (var conn = new SQLiteConnection(dbInfo.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(sqlqy, conn))
                {
                    cmd.Parameters.AddWithValue("@filesyncruletype", fileSyncRuleType);
                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(cmd))
                        {
                            sda.Fill(dt);
                            // With no matching rows the loop is skipped and the method returns an
                            // empty list, not null.
                            if (dt is not null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr1 in dt.Rows)
                                {
                                    // ToString turns a NULL details value (DBNull) into an empty
                                    // string rather than throwing, so an empty string can appear
                                    // in the result.
                                    var excludedValue = dr1["filesyncruledetails"].ToString();
                                    retval.Add(excludedValue);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            return retval;
        }

        public async Task<List<IFileSyncRule>> FileSyncFileExtensionExclusionRules() =>
            await FileSyncRulesByRuleType("FileExtensionExclusion").ConfigureAwait(false);

        public async Task<List<IFileSyncRule>> FileSyncDirectoryNameExclusionRules() =>
            await FileSyncRulesByRuleType("DirectoryNameExclusion").ConfigureAwait(false);
        /// <summary>
        /// Follows the same delegate and captured-local pattern as FileSyncExclusionsByType, but
        /// yields whole rule objects instead of detail strings.
        /// </summary>
        private async Task<List<IFileSyncRule>> FileSyncRulesByRuleType(string fileSyncRuleType)
        {
            var retval = new List<IFileSyncRule>();
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = FileSyncRulesByRuleTypeQuery(fileSyncRuleType);
            }).ConfigureAwait(false);
            return retval;
        }

        private List<IFileSyncRule> FileSyncRulesByRuleTypeQuery(string fileSyncRuleType)
        {
            var retval = new List<IFileSyncRule>();
            var dbInfo = _DataContext.FileSyncDBInfo;

            // SELECT * is needed because LoadFromDataRow reads the filesyncruleid,
            // filesyncruletype, filesyncruledetails and locked columns by name. A missing column
            // would throw there.
            var sqlqy = "SELECT * from filesyncrules WHERE filesyncruletype=@filesyncruletype";
            using (var conn = new SQLiteConnection(dbInfo.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(sqlqy, conn))
                {
                    cmd.Parameters.AddWithValue("@filesyncruletype", fileSyncRuleType);
                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(cmd))
                        {
                            sda.Fill(dt);
                            if (dt is not null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr1 in dt.Rows)
                                {
                                    // Each rule gets dbInfo so it can later Save, Reload or Delete
                                    // itself. LoadFromDataRow marks it ExistsInDatabase.
                                    var excludedValue = new FileSyncRule_Desktop(dbInfo);
                                    excludedValue.LoadFromDataRow(dr1);
                                    retval.Add(excludedValue);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            return retval;
        }
        /// <summary>
        /// Seeds three locked rules with fixed IDs: a DirectoryNameExclusion with details "_DB",
        /// and FileExtensionExclusion rules for ".crlock" and ".crtemp". Each is loaded first and
        /// saved only if absent, so a rule already present is left as it is, even if its type or
        /// details were edited.
        /// </summary>
        public async Task CreateStandardRules()
        {
            var fsr1ID = new System.Guid("3E8038E9-DA3E-45B0-80B3-8245FEABE846");
            var fsr = new FileSyncRule_Desktop(_DataContext.FileSyncDBInfo);
            await fsr.Load(fsr1ID).ConfigureAwait(false);
            if (!fsr.ExistsInDatabase)
            {
                // When no row was found, Load cleared the object, including its ID. The fixed ID
                // has to be set again before Save, or Save would generate a new GUID and the next
                // call would not find this rule.
                fsr.FileSyncRuleID = fsr1ID;
                fsr.FileSyncRuleType = "DirectoryNameExclusion";
                fsr.FileSyncRuleDetails = "_DB";
                fsr.Locked = true;
                await fsr.Save().ConfigureAwait(false);
            }
            var fsr2ID = new System.Guid("9108DC31-9561-4C03-9C44-3DEA5113CBAF");
            var fsr2 = new FileSyncRule_Desktop(_DataContext.FileSyncDBInfo);
            await fsr2.Load(fsr2ID).ConfigureAwait(false);
            if (!fsr2.ExistsInDatabase)
            {
                fsr2.FileSyncRuleID = fsr2ID;
                fsr2.FileSyncRuleType = "FileExtensionExclusion";
                fsr2.FileSyncRuleDetails = ".crlock";
                fsr2.Locked = true;
                await fsr2.Save().ConfigureAwait(false);
            }
            var fsr3ID = new System.Guid("A148D68F-2678-4CF8-9330-19C98500A8E0");
            var fsr3 = new FileSyncRule_Desktop(_DataContext.FileSyncDBInfo);
            await fsr3.Load(fsr3ID).ConfigureAwait(false);
            if (!fsr3.ExistsInDatabase)
            {
                fsr3.FileSyncRuleID = fsr3ID;
                fsr3.FileSyncRuleType = "FileExtensionExclusion";
                fsr3.FileSyncRuleDetails = ".crtemp";
                fsr3.Locked = true;
                await fsr3.Save().ConfigureAwait(false);
            }

        }
        /// <summary>
        /// Removes every rule, including the locked standard ones. CreateStandardRules adds those
        /// three back if called afterwards.
        /// </summary>
        public async Task DeleteAllRules()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                DeleteAllRulesQuery();
            }).ConfigureAwait(false);
        }

        private void DeleteAllRulesQuery()
        {
            var dbInfo = _DataContext.FileSyncDBInfo;

            // A DELETE with no WHERE clause empties the table but leaves the table itself in
            // place.
            var sqlqy = "DELETE FROM filesyncrules";
            using (var conn = new SQLiteConnection(dbInfo.ConnectionString))
            {
                using (var cmd = new SQLiteCommand(sqlqy, conn))
                {
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        public void CreateDownloadNothingRule()
        {
        }
    }
}
