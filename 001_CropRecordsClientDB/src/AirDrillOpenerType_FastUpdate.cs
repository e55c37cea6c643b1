/*
 * Writes one air drill opener type row into SQLite through the shared command wrapper, for batched
 * sync updates. FastInsert2 either builds a new five-parameter INSERT OR REPLACE command on the
 * wrapper's Cmd1, or, when ReuseCommand is true, only rebinds the values on the command already
 * there. CompareTo sorts instances by table name.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class AirDrillOpenerType_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid AirDrillOpenerTypeID = Guid.Empty;
        public string OpenerType = "";
        public long SortOrder = 0;
        public bool Obsolete = false;
        public bool Deleted = false;
        public Guid UniqueRowID => AirDrillOpenerTypeID;
        /// <summary>
        /// The SQL names the table directly; this value only feeds readers of TableName such as
        /// CompareTo.
        /// </summary>
        private string _TableName = "airdrillopenertypes";
        public string TableName { get => _TableName; set => _TableName = value; }

        /// <summary>
        /// Throws InvalidCastException for any wrapper other than CommandWrapperSQLite. With
        /// ReuseCommand true, Cmd1 must already hold this five-parameter statement, since values go
        /// in by index; a command built for another table would receive these values instead.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapperSQLite = ((CommandWrapperSQLite)commandWrapper);
            SQLiteCommand command = wrapperSQLite.Cmd1;

            if (!ReuseCommand)
            {
                if (wrapperSQLite.Cmd1 == null)
                    wrapperSQLite.Cmd1 = wrapperSQLite.Connection.CreateCommand();
                else
                {
                    wrapperSQLite.Cmd1.Dispose();
                    wrapperSQLite.Cmd1 = wrapperSQLite.Connection.CreateCommand();
                }
                command = wrapperSQLite.Cmd1;
                command.Parameters.Clear();
                string sql = "INSERT OR REPLACE INTO airdrillopenertypes (airdrillopenertypeid,obsolete,openertype,sortorder,deleted)" +
                    " VALUES (@airdrillopenertypeid,@obsolete,@openertype,@sortorder,@deleted);";
                command.CommandText = sql;
                SQLiteParameter airdrillopenertypeidParam = command.CreateParameter();
                SQLiteParameter obsoleteParam = command.CreateParameter();
                SQLiteParameter openertypeParam = command.CreateParameter();
                SQLiteParameter sortorderparam = command.CreateParameter();
                SQLiteParameter deletdedParam = command.CreateParameter();
                airdrillopenertypeidParam.ParameterName = "@airdrillopenertypeid";
                obsoleteParam.ParameterName = "@obsolete";
                openertypeParam.ParameterName = "@openertype";
                sortorderparam.ParameterName = "@sortorder";
                deletdedParam.ParameterName = "@deleted";
                // The Add order fixes the indexes 0 to 4 used below, e.g. index 2 is @openertype.
                command.Parameters.Add(airdrillopenertypeidParam);
                command.Parameters.Add(obsoleteParam);
                command.Parameters.Add(openertypeParam);
                command.Parameters.Add(sortorderparam);
                command.Parameters.Add(deletdedParam);
            }
            command.Parameters[0].Value = AirDrillOpenerTypeID;
            // The flags are stored as 1 or 0 integers, since SQLite has no boolean type.
            long o = Obsolete ? 1 : 0;
            command.Parameters[1].Value = o;
            command.Parameters[2].Value = OpenerType;
            command.Parameters[3].Value = SortOrder;
            long dd = Deleted ? 1 : 0;
            command.Parameters[4].Value = dd;

            command.ExecuteNonQuery();
        }
        /// <summary>
        /// Only the table name counts, so all opener type rows compare as 0 with each other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
