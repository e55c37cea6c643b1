/*
 * Looks up work order roles in the user database by querying only their ids, then builds each
 * FieldWorkOrderRole from the DBInfo and its id. CreateNew builds a role from the DBInfo alone,
 * with no id.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Work order roles in the signed-in user's database.
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class FieldWorkOrderRoleRepository_Desktop : IFieldWorkOrderRoleRepository
    {
        private readonly CRDataContext _dataContext;

        public FieldWorkOrderRoleRepository_Desktop(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        /// <summary>
        /// The roles of the work order that are not deleted.
        /// </summary>
        public List<IFieldWorkOrderRole> GetFieldWorkOrderRolesForFieldWorkOrder(Guid fieldWorkOrderId)
        {
            var roles = new List<IFieldWorkOrderRole>();
            // The DBInfo is taken once, so the query and every role built from it use the same
            // database.
            var dbInfo = _dataContext.UserDBInfo;
            using (var connection = new SQLiteConnection(dbInfo.ConnectionString))
            {
                connection.Open();
                // Only ids are selected, and rows flagged deleted are left out. There is no ORDER
                // BY, so the list follows whatever order SQLite returns.
                using (var cmd = new SQLiteCommand("SELECT fieldworkorderroleid FROM fieldworkorderroles WHERE fieldworkorderid=@fieldworkorderid and deleted = 0", connection))
                {
                    cmd.Parameters.AddWithValue("@fieldworkorderid", fieldWorkOrderId);
                    using (var dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        foreach (DataRow row in dt.Rows)
                        {
                            // The cast requires the provider to return this column as a Guid; a
                            // value of any other type throws InvalidCastException.
                            roles.Add(new FieldWorkOrderRole(dbInfo, (Guid)row["fieldworkorderroleid"]));
                        }
                    }
                }
            }

            // When no roles match, an empty list is returned, never null.
            return roles;
        }

        public IFieldWorkOrderRole CreateNew()
        {
            return new FieldWorkOrderRole(_dataContext.UserDBInfo);
        }
    }
}
