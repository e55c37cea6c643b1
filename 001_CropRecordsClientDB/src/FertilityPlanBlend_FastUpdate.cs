/*
 * Holds one fertilityplanblends row as plain fields and writes it with a single INSERT OR REPLACE
 * through a shared SQLite command, without loading or checking the row first. FastInsert2 either
 * prepares the wrapper's Cmd1 with its text and seven parameters, or reuses the command a previous
 * call left there. It then fills the parameters by position and executes. CompareTo orders entries
 * only by table name, so sorting a list groups rows of the same table together.
 */
namespace CropRecordsClientDB
{
    using System;
    using CropRecordsPCL.Models;
    using System.Data.SQLite;

    public class FertilityPlanBlend_FastUpdate : IBaseRow_FastUpdate
    {
        public string TableName { get; set; } = "fertilityplanblends";
        public Guid UniqueRowID
        { get { return FertilityPlanBlendID; } }

        public bool Deleted = false;

        public Guid FertilityPlanBlendID = System.Guid.Empty;
        public Guid BlendID = System.Guid.Empty;
        public Guid FertilizerID = System.Guid.Empty;
        public Guid FertilityPlanID = System.Guid.Empty;
        /// <summary>
        /// Defaults to the creation time in UTC ticks, as the full row class does.
        /// </summary>
        public long SortOrder = System.DateTime.UtcNow.Ticks;
        public string ApplicationPeriod = "";

        /// <summary>
        /// With ReuseCommand true, Cmd1 is used as it stands. It must therefore already hold this
        /// INSERT and its seven parameters from an earlier call made with ReuseCommand false. A
        /// wrapper that is not a CommandWrapperSQLite makes the cast throw InvalidCastException.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var commandWrapper2 = (CommandWrapperSQLite)commandWrapper;
            var command = commandWrapper2.Cmd1;
            if (ReuseCommand == false)
            {
                if (commandWrapper2.Cmd1 == null)
                {
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                else
                {
                    // Disposes the previous command before replacing it with a fresh one that gets
                    // its own text and parameters.
                    commandWrapper2.Cmd1.Dispose();
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }

                command = commandWrapper2.Cmd1;
                command.Parameters.Clear();

                // INSERT OR REPLACE makes SQLite overwrite a row that conflicts on a unique or
                // primary key, so writing an entry needs no prior existence check.
                string queryCommand = "INSERT OR REPLACE INTO fertilityplanblends (fertilityplanblendid,deleted,blendid,fertilizerid,fertilityplanid,sortorder,applicationperiod) VALUES (@fertilityplanblendid,@deleted,@blendid,@fertilizerid,@fertilityplanid,@sortorder,@applicationperiod);";
                command.CommandText = queryCommand;

                var sqliteParameter1 = command.CreateParameter();
                var sqliteParameter2 = command.CreateParameter();
                var sqliteParameter3 = command.CreateParameter();
                var sqliteParameter4 = command.CreateParameter();
                var sqliteParameter5 = command.CreateParameter();
                var sqliteParameter6 = command.CreateParameter();
                var sqliteParameter7 = command.CreateParameter();

                sqliteParameter1.ParameterName = "@fertilityplanblendid";
                sqliteParameter2.ParameterName = "@deleted";
                sqliteParameter3.ParameterName = "@blendid";
                sqliteParameter4.ParameterName = "@fertilizerid";
                sqliteParameter5.ParameterName = "@fertilityplanid";
                sqliteParameter6.ParameterName = "@sortorder";
                sqliteParameter7.ParameterName = "@applicationperiod";

                command.Parameters.Add(sqliteParameter1);
                command.Parameters.Add(sqliteParameter2);
                command.Parameters.Add(sqliteParameter3);
                command.Parameters.Add(sqliteParameter4);
                command.Parameters.Add(sqliteParameter5);
                command.Parameters.Add(sqliteParameter6);
                command.Parameters.Add(sqliteParameter7);
            }

            // Parameters are filled by index, so these positions must match the order in which
            // they were added: 0 id, 1 deleted, 2 blend, 3 fertilizer, 4 plan, 5 sort order, 6
            // application period.
            command.Parameters[0].Value = FertilityPlanBlendID;
            // Deleted is stored as 1 or 0.
            long deleted_ = Deleted == true ? 1 : 0;
            command.Parameters[1].Value = deleted_;
            command.Parameters[2].Value = BlendID;
            command.Parameters[3].Value = FertilizerID;
            command.Parameters[4].Value = FertilityPlanID;
            command.Parameters[5].Value = SortOrder;
            command.Parameters[6].Value = ApplicationPeriod;

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only table names, using the logical string comparer; any two rows of the same
        /// table compare as equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
