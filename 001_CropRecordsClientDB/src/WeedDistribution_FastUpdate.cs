/*
 * A lightweight weed-distribution row for batched writes, holding its values in public fields.
 * FastInsert2 writes it with INSERT OR REPLACE through a shared command wrapper and can reuse the
 * command built by an earlier call. CompareTo orders rows by their table name.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class WeedDistribution_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid UniqueRowID { get { return WeedDistributionID; } }

        /// <summary>
        /// With ReuseCommand false, a new command is built on cw.Cmd1 with five positional
        /// parameters. With ReuseCommand true, Cmd1 must already hold this same statement, because
        /// only the parameter values are set.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var cw = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = cw.Cmd1;

            if (!ReuseCommand)
            {
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();
                } else
                {
                    // The previous command is disposed before it is replaced, so the wrapper holds
                    // a single live command.
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                cmd = cw.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE overwrites any row with the same ID, so every column is
                // rewritten, including the defaults carried by deleted revisions.
                var query = "INSERT OR REPLACE INTO weeddistributions " +
                                "(weeddistributionid,distribution,deleted,obsolete,sortorder) " +
                                "VALUES (@weeddistributionid,@distribution,@deleted,@obsolete,@sortorder);";

                cmd.CommandText = query;

                var parameterweeddistributionid = cmd.CreateParameter();
                var parameterdistribution = cmd.CreateParameter();
                var parameterdeleted = cmd.CreateParameter();
                var parameterobsolete = cmd.CreateParameter();
                var parametersortorder = cmd.CreateParameter();

                parameterweeddistributionid.ParameterName = "@weeddistributionid";
                parameterdistribution.ParameterName = "@distribution";
                parameterdeleted.ParameterName = "@deleted";
                parameterobsolete.ParameterName = "@obsolete";
                parametersortorder.ParameterName = "@sortorder";

                cmd.Parameters.Add(parameterweeddistributionid);
                cmd.Parameters.Add(parameterdistribution);
                cmd.Parameters.Add(parameterdeleted);
                cmd.Parameters.Add(parameterobsolete);
                cmd.Parameters.Add(parametersortorder);
            }

            // Values are set by index in the order the parameters were added: 0 ID, 1
            // distribution, 2 deleted, 3 obsolete, 4 sortorder. Reordering the Add calls would put
            // values into the wrong columns.
            cmd.Parameters[0].Value = WeedDistributionID;
            cmd.Parameters[1].Value = Distribution;
            long TempDeleted = Deleted == true ? 1 : 0;
            cmd.Parameters[2].Value = TempDeleted;
            long TempObsolete = Obsolete == true ? 1 : 0;
            cmd.Parameters[3].Value = TempObsolete;
            cmd.Parameters[4].Value = SortOrder;

            cmd.ExecuteNonQuery();
        }

        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Uses a logical string comparison of table names. Instances of this class all start
            // with "weeddistributions", so they compare equal unless TableName is changed.
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

        public String TableName { get; set; } = "weeddistributions";

        public Guid WeedDistributionID = Guid.Empty;
        public bool Obsolete;
        public string Distribution = "";
        public bool Deleted;
        /// <summary>
        /// Defaults to the current UTC ticks, like WeedDistribution.SortOrder.
        /// </summary>
        public Int64 SortOrder = DateTime.UtcNow.Ticks;
    }
}
