/*
 * Holds one crop-group row received during sync and writes it directly with INSERT OR REPLACE, so
 * an existing row with the same cropgroupid is overwritten. FastInsert creates a new command on
 * each call. FastInsert2 keeps a prepared command in the wrapper's Cmd1 and, when ReuseCommand is
 * true, only rebinds the three values. CompareTo orders by TableName, so sorting a mixed list
 * groups crop-group rows together.
 */
namespace CropRecordsClientDB
{
    using System;
    using System.Data.SQLite;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL;
    using CropRecordsPCL.Models;
    using CropRecordsClientDB;

    public class CropGroup_FastUpdate: IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid CropGroupID = Guid.Empty;
        public string CropGroupName = "";
        /// <summary>
        /// Only read back through TableName; the insert text names cropgroups directly.
        /// </summary>
        private string _TableName = "cropgroups";
        public bool Deleted = false;

        public Guid UniqueRowID
        {
            get { return CropGroupID; }
        }

        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        public void FastInsert(SQLiteConnection connection)
        {
            string qry = "INSERT OR REPLACE INTO cropgroups (cropgroupid,cropgroupname,deleted) VALUES (@cropgroupid,@cropgroupname,@deleted);";
            SQLiteCommand cmd = connection.CreateCommand();
            cmd.CommandText = qry;

            cmd.Parameters.AddWithValue("@cropgroupid", CropGroupID);
            // Deleted is stored as 1 or 0 in the INTEGER column.
            long val2 = (Deleted ? 1 : 0);
            cmd.Parameters.AddWithValue("@deleted", val2);
            cmd.Parameters.AddWithValue("@cropgroupname", CropGroupName);

            cmd.ExecuteNonQuery();
        }

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = wrapper.Cmd1;
            // A false ReuseCommand disposes any earlier Cmd1 and prepares a new one. Pass false
            // when Cmd1 was last set up for another table, since reuse keeps its SQL and
            // parameters.
            if (!ReuseCommand)
            {
                if (wrapper.Cmd1 == null)
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                else
                {
                    wrapper.Cmd1.Dispose();
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                cmd = wrapper.Cmd1;
                cmd.Parameters.Clear();

                string qry = "INSERT OR REPLACE INTO cropgroups (cropgroupid,cropgroupname,deleted) VALUES (@cropgroupid,@cropgroupname,@deleted);";
                cmd.CommandText = qry;

                SQLiteParameter par1 = cmd.CreateParameter();
                SQLiteParameter par2 = cmd.CreateParameter();
                SQLiteParameter par3 = cmd.CreateParameter();

                par1.ParameterName = "@cropgroupid";
                par2.ParameterName = "@cropgroupname";
                par3.ParameterName = "@deleted";

                cmd.Parameters.Add(par1);
                cmd.Parameters.Add(par2);
                cmd.Parameters.Add(par3);
            }
            // Positions follow the Add order: 0 cropgroupid, 1 cropgroupname, 2 deleted.
            cmd.Parameters[0].Value = CropGroupID;
            cmd.Parameters[1].Value = CropGroupName;
            long val3 = (Deleted ? 1 : 0);
            cmd.Parameters[2].Value = val3;

            cmd.ExecuteNonQuery();
        }

        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
