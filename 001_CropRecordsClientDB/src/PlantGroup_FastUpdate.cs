/*
 * A lightweight plantgroups row for batched sync writes. The factories fill its public fields and
 * queue it, and a later writer calls FastInsert with an open connection or FastInsert2 with a
 * shared command wrapper. Both methods write with INSERT OR REPLACE, so a plant group ID already
 * in the table has its row overwritten instead of raising a key conflict.
 */
using CropRecordsPCL.Models;
using System;
using CropRecordsPCL.Helper;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class PlantGroup_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid PlantGroupID = Guid.Empty;
        public string PlantGroupName = "";

        public bool Deleted;

        private string _TableName = "plantgroups";

        public Guid UniqueRowID
        {
            get { return PlantGroupID; }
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

        public void FastInsert(SQLiteConnection connection)
        {
            string Command = "INSERT OR REPLACE INTO plantgroups (plantgroupid,plantgroupname,deleted) VALUES (@plantgroupid,@plantgroupname,@deleted);";

            SQLiteCommand cmd = connection.CreateCommand();

            cmd.CommandText = Command;

            cmd.Parameters.AddWithValue("@plantgroupid", PlantGroupID);
            Int64 intSelected = Deleted == true ? 1 : 0;
            cmd.Parameters.AddWithValue("@deleted", intSelected);
            cmd.Parameters.AddWithValue("@plantgroupname", (PlantGroupName));

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// With ReuseCommand false it disposes any previous Cmd1, creates a fresh command on the
        /// wrapper's connection and adds the three parameters. With true it uses Cmd1 as it is, so
        /// the previous call on this wrapper must have prepared this same plantgroups statement,
        /// and a null Cmd1 would throw. The wrapper must be a CommandWrapperSQLite or the cast
        /// throws.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = commandWrapperSQLite.Cmd1;


            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                cmd = commandWrapperSQLite.Cmd1;

                cmd.Parameters.Clear();

                string Command = "INSERT OR REPLACE INTO plantgroups (plantgroupid,plantgroupname,deleted) VALUES (@plantgroupid,@plantgroupname,@deleted);";

                cmd.CommandText = Command;

                SQLiteParameter param1 = cmd.CreateParameter();
                SQLiteParameter param2 = cmd.CreateParameter();
                SQLiteParameter param3 = cmd.CreateParameter();
                param1.ParameterName = "@plantgroupid";
                param2.ParameterName = "@plantgroupname";
                param3.ParameterName = "@deleted";

                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
            }

            // Values are set by position, in the order the parameters were added: 0 is the ID, 1
            // the name, and 2 the deleted flag as 1 or 0.
            cmd.Parameters[0].Value = PlantGroupID;
            cmd.Parameters[1].Value = PlantGroupName;
            Int64 intSelected = Deleted == true ? 1 : 0;
            cmd.Parameters[2].Value = intSelected;

            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Compares table names only, not plant group IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate? baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
