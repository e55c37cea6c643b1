/*
 * Holds one opener width row as plain fields and writes it with INSERT OR REPLACE on a shared
 * command wrapper, so batches of rows from sync can go through one command. When ReuseCommand is
 * false, the SQL and its six parameters are built on Cmd1. Later calls with ReuseCommand true only
 * set values and execute, so a batch for this table must begin with a call where ReuseCommand is
 * false. Unlike AirDrillOpenerWidth, it takes no lock, raises no event and records no revision.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.Common;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class AirDrillOpenerWidth_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid UniqueRowID => AirDrillOpenerWidthID;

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

        public Guid AirDrillOpenerWidthID = Guid.Empty;
        public double OpenerWidth;
        public String OpenerWidthUnit = "";
        public long SortOrder;
        public Boolean Obsolete;
        public Boolean Deleted;

        private String _TableName = "airdrillopenerwidths";

        public void FastInsert2(ICommandWrapper commandWrapper, Boolean ReuseCommand)
        {
            // The cast requires the SQLite wrapper; any other ICommandWrapper implementation
            // throws InvalidCastException here.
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
                    // The previous command is disposed before a new one replaces it on the
                    // wrapper.
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                cmd = cw.Cmd1;


                cmd.Parameters.Clear();
                // INSERT OR REPLACE overwrites a row that conflicts on a unique key instead of
                // failing, so the same call serves both new and existing rows.
                var cmdText = "INSERT OR REPLACE INTO airdrillopenerwidths (airdrillopenerwidthid,obsolete,openerwidth,openerwidthunit,sortorder,deleted) " +
                "VALUES (@airdrillopenerwidthid,@obsolete,@openerwidth,@openerwidthunit,@sortorder,@deleted);";

                cmd.CommandText = cmdText;

                SQLiteParameter param;
                param = cmd.CreateParameter(); param.ParameterName = "@airdrillopenerwidthid"; cmd.Parameters.Add(param);
                param = cmd.CreateParameter(); param.ParameterName = "@obsolete"; cmd.Parameters.Add(param);
                param = cmd.CreateParameter(); param.ParameterName = "@openerwidth"; cmd.Parameters.Add(param);
                param = cmd.CreateParameter(); param.ParameterName = "@openerwidthunit"; cmd.Parameters.Add(param);
                param = cmd.CreateParameter(); param.ParameterName = "@sortorder"; cmd.Parameters.Add(param);
                param = cmd.CreateParameter(); param.ParameterName = "@deleted"; cmd.Parameters.Add(param);
            }

            // Values are set by position, so these indexes must match the Add order above: 0 ID, 1
            // obsolete, 2 width, 3 unit, 4 sort order, 5 deleted.
            cmd.Parameters[0].Value = AirDrillOpenerWidthID;
            var obsolete = (Obsolete == true) ? 1 : 0;
            cmd.Parameters[1].Value = obsolete;
            cmd.Parameters[2].Value = OpenerWidth;
            cmd.Parameters[3].Value = OpenerWidthUnit;
            cmd.Parameters[4].Value = SortOrder;
            var deleted = (Deleted == true) ? 1 : 0;
            cmd.Parameters[5].Value = deleted;

            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Compares only TableName, ignoring the row ID and its values.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

    }
}
