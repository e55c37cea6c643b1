/*
 * Holds a company-address row's values in plain fields and writes them through a shared SQLite
 * command while revisions are applied in bulk. When ReuseCommand is false, FastInsert2 rebuilds
 * the wrapper's Cmd1 as an INSERT OR REPLACE with six named parameters. When it is true,
 * FastInsert2 only refills the existing parameters by position and executes. Reusing therefore
 * needs Cmd1 to have been prepared by a row of this same kind. CompareTo orders rows by table name
 * with a logical string comparison.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.ComponentModel;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class CompanyAddress_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid CompanyAddressID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public Guid AddressID = Guid.Empty;
        public string Description = "";
        public bool DefaultAddress = true;
        public bool Deleted = false;

        string _TableName = "companyaddresses";

        public Guid UniqueRowID
        {
            get
            {
                return CompanyAddressID;
            }
        }

        public string TableName
        {
            get
            {
                return _TableName;
            }
            set
            {
                _TableName = value;
            }
        }

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws if the wrapper is not a CommandWrapperSQLite.
            var commandWrapper_SQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = commandWrapper_SQLite.Cmd1;

            // On a rebuild, any previous Cmd1 is disposed and replaced with a fresh command on the
            // same connection, so no parameters from another table carry over.
            if (!ReuseCommand)
            {
                if (commandWrapper_SQLite.Cmd1 == null)
                {
                    commandWrapper_SQLite.Cmd1 = commandWrapper_SQLite.Connection.CreateCommand();
                }
                else
                {
                    commandWrapper_SQLite.Cmd1.Dispose();
                    commandWrapper_SQLite.Cmd1 = commandWrapper_SQLite.Connection.CreateCommand();
                }
                cmd = commandWrapper_SQLite.Cmd1;

                cmd.Parameters.Clear();

                //Now an upsert
                string sql = "INSERT OR REPLACE INTO companyaddresses (companyaddressid,deleted,companyid,addressid,description,defaultaddress) " +
                   "VALUES (@companyaddressid,@deleted,@companyid,@addressid,@description,@defaultaddress);";
                cmd.CommandText = sql;
                var param_CompanyAddresID = cmd.CreateParameter();
                var param_Deleted = cmd.CreateParameter();
                var param_CompanyID = cmd.CreateParameter();
                var param_AddressID = cmd.CreateParameter();
                var param_Description = cmd.CreateParameter();
                var param_DefaultAddress = cmd.CreateParameter();
                param_CompanyAddresID.ParameterName = "@companyaddressid";
                param_Deleted.ParameterName = "@deleted";
                param_CompanyID.ParameterName = "@companyid";
                param_AddressID.ParameterName = "@addressid";
                param_Description.ParameterName = "@description";
                param_DefaultAddress.ParameterName = "@defaultaddress";
                cmd.Parameters.Add(param_CompanyAddresID);
                cmd.Parameters.Add(param_Deleted);
                cmd.Parameters.Add(param_CompanyID);
                cmd.Parameters.Add(param_AddressID);
                cmd.Parameters.Add(param_Description);
                cmd.Parameters.Add(param_DefaultAddress);
            }
            // Values are set by index in the order the parameters were added (companyaddressid,
            // deleted, companyid, addressid, description, defaultaddress), not in the SQL column
            // order; for example, index 1 is @deleted.
            cmd.Parameters[0].Value = CompanyAddressID;
            long longDeleted = Deleted ? 1 : 0;
            cmd.Parameters[1].Value = longDeleted;
            cmd.Parameters[2].Value = CompanyID;
            cmd.Parameters[3].Value = AddressID;
            cmd.Parameters[4].Value = Description;
            long longDefaultAddress = DefaultAddress ? 1 : 0;
            cmd.Parameters[5].Value = longDefaultAddress;

            // Unlike CompanyAddress.SaveObject, there is no existence lookup and no change event
            // here.
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Only the table name is compared, so two rows of the same table compare as equal; a null
        /// argument throws.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

}
