/*
 * Read-only repository for machine controller types. AllActiveAsync queries the user database for
 * rows that are neither deleted nor obsolete and wraps each ID in a
 * CropRecordsClientDB.MachineControllerType bound to the same database. Every other repository
 * member throws NotSupportedException, so only listing is available through this interface.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models.MachineControllerType;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.Models.Equipment.MachineControllerType
{
    [SRDISingletonAsInterfaces]
    public class MachineControllerTypeAsyncRepository : CropRecordsPCL.Models.MachineControllerType.IMachineControllerTypeAsyncRepository
    {
        private CRDataContext _dataContext;
        public MachineControllerTypeAsyncRepository(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public async Task<IEnumerable<IMachineControllerTypeProperties>> AllActiveAsync(CancellationToken? cancellationToken = null)
        {
            List<IMachineControllerTypeProperties> retVal = new List<IMachineControllerTypeProperties>();

            // All reads go to the user database, not the file sync database.
            DBInfo dbInfo = _dataContext.UserDBInfo;

            string query = "SELECT * FROM machinecontrollertypes WHERE deleted=false and obsolete=false";
            // A new connection is opened for each call and disposed when the block ends.
            await using (var connection = new SQLiteConnection(dbInfo.ConnectionString))
            {
                // Open and Fill are synchronous, so the whole query runs on the calling thread;
                // only the disposals are awaited.
                connection.Open();

                await using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                {
                    using (DataTable table = new DataTable())
                    {
                        using (var adapter = new SQLiteDataAdapter(cmd))
                        {

                            // Fill loads every matching row into memory before any object is
                            // built; when no rows match, the result is an empty list, not null.
                            adapter.Fill(table);

                            foreach (DataRow dr in table.Rows)
                            {
                                // The column is cast straight to Guid, so a null or differently
                                // typed value throws InvalidCastException and ends the call.
                                Guid id = (Guid)dr["machinecontrollertypeid"];
                                // Only dbInfo and the ID are handed over; the other columns
                                // returned by SELECT * are not used to build the object.
                                CropRecordsClientDB.MachineControllerType machineControllerType = new CropRecordsClientDB.MachineControllerType(
                                    dbInfo,
                                    id);
                                retVal.Add(machineControllerType);

                            }

                            connection.Close();

                            return retVal;

                        }
                    }
                }
            }
        }

        #region IAsyncRepository

        /// <summary>
        /// This member and all the write and single-item members below throw, so callers must not
        /// rely on this repository for anything but AllActiveAsync.
        /// </summary>
        public Task<IMachineControllerTypeProperties> ConstructAsync()
        {
            throw new NotSupportedException();
        }

        public Task<bool> SaveAsync(IMachineControllerTypeProperties obj)
        {
            throw new NotSupportedException();
        }

        public Task<bool> DeleteAsync(IMachineControllerTypeProperties obj)
        {
            throw new NotSupportedException();
        }

        public Task<(bool, IMachineControllerTypeProperties)> CreateFromAsync(IMachineControllerTypeProperties instance, bool includeId = false)
        {
            throw new NotSupportedException();
        }

        public Task<(bool, IMachineControllerTypeProperties)> UpdateFromAsync(Guid id, IMachineControllerTypeProperties instance)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<IMachineControllerTypeProperties>> BulkUpdateFromAsync(IEnumerable<IMachineControllerTypeProperties> targets)
        {
            throw new NotSupportedException();
        }

        public Task<IMachineControllerTypeProperties> GetAsync(Guid id, bool returnDeleted = false)
        {
            throw new NotSupportedException();
        }

        public Task<IMachineControllerTypeProperties> GetByIdAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public IAsyncEnumerable<IMachineControllerTypeProperties> GetManyAsyncEnumerable(IEnumerable<Guid> ids, CancellationToken? cancellationToken = null)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
