/*
 * Stores and reads a user's EULA status in the usereulastatus table of that user's own database,
 * whose connection info comes from ClientDeviceUser at construction. Save looks for an existing
 * row and then either updates or inserts it through ExecuteSql. Get returns the first row it
 * finds. Each database access opens its own connection inside a lock on one shared object, so
 * database work from calls on the same instance never overlaps.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL;
using System;
using System.Data.SQLite;
namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class UserEulaStatusDesktopRepository : IUserEulaStatusRepository
    {
        /// <summary>
        /// Guards each connection this instance opens; Save releases the lock after its lookup and
        /// before it calls Update or InsertNew, which take it again.
        /// </summary>
        private readonly object _databaseLocker = new object();
        private readonly DBInfo _userDbInfo;


        public UserEulaStatusDesktopRepository(ClientDeviceUser clientDeviceUser)
        {
            // The database info is captured once, so the repository stays tied to the user it was
            // constructed for.
            _userDbInfo = clientDeviceUser.UserDB.dbinfo;
        }

        public bool Save(UserEulaStatus userEulaStatus)
        {
            var isRowExisting = false;
            Guid? iD = null;
            lock (_databaseLocker)
            {
                using (SQLiteConnection cn = new SQLiteConnection(_userDbInfo.ConnectionString))
                {
                    cn.Open();

                    // Only the first row's user ID is read; without ORDER BY, which row SQLite
                    // returns when several exist is not fixed.
                    using (SQLiteCommand command = new SQLiteCommand($"SELECT userid FROM usereulastatus LIMIT 1", cn))
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                isRowExisting = true;
                                iD = reader.GetGuid(0);
                            }
                        }
                    }

                    
                    cn.Close();
                }
            }

            // There are three outcomes: no row leads to an insert, a row for the same user leads
            // to an update, and a row for another user leads to no write. The method returns true
            // in all three cases, while a database exception propagates to the caller.
            if (isRowExisting)
            {
                if (iD.Value == userEulaStatus.UserId)
                {
                    Update(userEulaStatus);
                }
            }
            else
            {
                InsertNew(userEulaStatus);
            }
            return true;
        }

        public UserEulaStatus Get()
        {
            UserEulaStatus status = null;

            lock (_databaseLocker)
            {
                using (SQLiteConnection cn = new SQLiteConnection(_userDbInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand command = new SQLiteCommand($"SELECT * FROM usereulastatus;", cn))
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // NULL columns fall back to Guid.Empty, false and an empty string,
                                // and an empty table makes the method return null.
                                status = new UserEulaStatus
                                {
                                    UserId = reader.IsDBNull(reader.GetOrdinal("userid")) ? Guid.Empty : reader.GetGuid(reader.GetOrdinal("userid")),
                                    IsEulaPending = !reader.IsDBNull(reader.GetOrdinal("iseulapending")) && reader.GetBoolean(reader.GetOrdinal("iseulapending")),
                                    PendingEulaVersion = reader.IsDBNull(reader.GetOrdinal("pendingeulaversion")) ? string.Empty : reader.GetString(reader.GetOrdinal("pendingeulaversion")),
                                };
                            }
                        }
                    }

                    cn.Close();
                }
            }

            return status;
        }

        private void Update(UserEulaStatus userEulaStatus)
        {
            ExecuteSql($@"UPDATE usereulastatus 
                                 SET iseulapending = @iseulapending, pendingeulaversion = @pendingeulaversion 
                                 WHERE userid = @userid", userEulaStatus);
        }

        private void InsertNew(UserEulaStatus userEulaStatus)
        {
            ExecuteSql($@"INSERT INTO usereulastatus(userid, iseulapending, pendingeulaversion) 
                                 VALUES (@userid, @iseulapending, @pendingeulaversion)", userEulaStatus);
        }

        private void ExecuteSql(string sql, UserEulaStatus userEulaStatus)
        {
            lock (_databaseLocker)
            {
                using (SQLiteConnection cn = new SQLiteConnection(_userDbInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        // Both statements share these three named parameters; the UPDATE uses
                        // userid only in its WHERE clause.
                        cmd.Parameters.AddWithValue("@iseulapending", userEulaStatus.IsEulaPending);
                        cmd.Parameters.AddWithValue("@pendingeulaversion", userEulaStatus.PendingEulaVersion);
                        cmd.Parameters.AddWithValue("@userid", userEulaStatus.UserId);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
            }
        }
    }
}
