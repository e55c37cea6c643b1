/*
 * Holds one airdrillpackertypes row as plain fields and writes it with INSERT OR REPLACE on a
 * shared command wrapper, for batch writes. A call with ReuseCommand false builds Cmd1 with the
 * SQL and six named parameters. Calls with ReuseCommand true only refill values and execute, so
 * they depend on an earlier call having prepared Cmd1 for this table. No lock, revision or change
 * event is involved here.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.ComponentModel;

namespace CropRecordsClientDB
{
    public class AirDrillOpenerType_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid UniqueRowID => AirDrillPackerTypeID;

        public String TableName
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

        /// <summary>
        /// These public fields are copied straight into the command parameters; the booleans are
        /// turned into 1 or 0.
        /// </summary>
        public Guid AirDrillPackerTypeID = Guid.Empty;
        public String PackerType = "";
        public String Description = "";
        public long SortOrder;
        public Boolean Obsolete;
        public Boolean Deleted;

        private String _TableName = "airdrillpackertypes";

        public void FastInsert2(ICommandWrapper commandWrapper, Boolean ReuseCommand)
        {
            // Only the SQLite command wrapper is accepted; another ICommandWrapper type makes this
            // cast throw InvalidCastException.
            var cw = (CommandWrapperSQLite)commandWrapper;
            var cmd = cw.Cmd1;

            if (!ReuseCommand)
            {
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                else
                {
                    // Any previous command is disposed before it is replaced with a fresh one.
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                cmd = cw.Cmd1;


                cmd.Parameters.Clear();
                // INSERT OR REPLACE overwrites a row that conflicts on a unique key, so the one
                // statement handles both new and existing rows.
                var cmdText = "INSERT OR REPLACE INTO airdrillpackertypes (airdrillpackertypeid,obsolete,packertype,description,sortorder,deleted) " +
                "VALUES (@airdrillpackertypeid,@obsolete,@packertype,@description,@sortorder,@deleted);";

                cmd.CommandText = cmdText;

                SQLiteParameter param;
                param = cmd.CreateParameter(); param.ParameterName = "@airdrillpackertypeid"; cmd.Parameters.Add(param);
                param = cmd.CreateParameter(); param.ParameterName = "@obsolete"; cmd.Parameters.Add(param);
                param = cmd.CreateParameter(); param.ParameterName = "@packertype"; cmd.Parameters.Add(param);
                param = cmd.CreateParameter(); param.ParameterName = "@description"; cmd.Parameters.Add(param);
                param = cmd.CreateParameter(); param.ParameterName = "@sortorder"; cmd.Parameters.Add(param);
                param = cmd.CreateParameter(); param.ParameterName = "@deleted"; cmd.Parameters.Add(param);
            }

            // Parameters are addressed by index, so the order must match the Add calls above: 0
            // ID, 1 obsolete, 2 packer type, 3 description, 4 sort order, 5 deleted.
            cmd.Parameters[0].Value = AirDrillPackerTypeID;
            var obsolete = (Obsolete == true) ? 1 : 0;
            cmd.Parameters[1].Value = obsolete;
            cmd.Parameters[2].Value = PackerType;
            cmd.Parameters[3].Value = Description;
            cmd.Parameters[4].Value = SortOrder;
            var deleted = (Deleted == true) ? 1 : 0;
            cmd.Parameters[5].Value = deleted;

            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Compares only table names, ignoring the row ID and its values.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

    }
}
