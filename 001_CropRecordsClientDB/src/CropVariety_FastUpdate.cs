/*
 * Writes one cropvarieties row with INSERT OR REPLACE, so a row with the same cropvarietyid is
 * overwritten rather than rejected. FastInsert builds a one-off command on a given connection.
 * FastInsert2 keeps a prepared command on a shared CommandWrapperSQLite so that many rows can
 * reuse it, and CompareTo orders queued rows by table name.
 */
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    
    public class CropVariety_FastUpdate : IBaseRow_FastUpdate
    {

        private string _TableName = "cropvarieties";

        public Guid CropID = Guid.Empty;
        public Guid CropVarietyID = Guid.Empty;
        public string Description = "";

        public bool Deleted;
        public bool Obsolete;

        /// <summary>
        /// The variety id serves as the row identity when rows are queued as fast updates.
        /// </summary>
        public Guid UniqueRowID => CropVarietyID;

        public string TableName
        {
            get { return _TableName; }    // get method
            set { _TableName = value;}     // set method
        }

        /// <summary>
        /// When ReuseCommand is false, any old command on the wrapper is disposed and a new one is
        /// built with its five parameters. When it is true, the wrapper's existing Cmd1 and
        /// parameters are reused, so an earlier call with false on the same wrapper is required.
        /// The wrapper must be a CommandWrapperSQLite, or the cast throws.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var cw = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = cw.Cmd1;

            if (ReuseCommand == false)
            {
                
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                else
                {
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                    
                cmd = cw.Cmd1;
                cmd.Parameters.Clear();
                
                string sql = "INSERT OR REPLACE INTO cropvarieties (cropvarietyid,cropvariety,obsolete,cropid,deleted) VALUES (@cropvarietyid,@cropvariety,@obsolete,@cropid,@deleted);";

                cmd.CommandText = sql;
                
                var parameter0 = cmd.CreateParameter();
                var parameter1 = cmd.CreateParameter();
                var parameter2 = cmd.CreateParameter();
                var parameter3 = cmd.CreateParameter();       
                var parameter4 = cmd.CreateParameter();

                // Parameters are later filled by position, so this Add order fixes the indexes: 0
                // id, 1 obsolete, 2 name, 3 crop id, 4 deleted. SQLite binds them by name, so the
                // differing column order in the SQL does not matter.
                parameter0.ParameterName = "@cropvarietyid";
                parameter1.ParameterName = "@obsolete";
                parameter2.ParameterName = "@cropvariety";
                parameter3.ParameterName = "@cropid";
                parameter4.ParameterName = "@deleted";
                
                cmd.Parameters.Add(parameter0);
                cmd.Parameters.Add(parameter1);
                cmd.Parameters.Add(parameter2);
                cmd.Parameters.Add(parameter3);  
                cmd.Parameters.Add(parameter4);

            }

            cmd.Parameters[0].Value = CropVarietyID;

            // Flags are stored as 0 or 1: Obsolete true becomes 1.
            long temp = Obsolete ? 1 : 0;
            cmd.Parameters[1].Value = temp;

            cmd.Parameters[2].Value = Description;
            cmd.Parameters[3].Value = CropID;
            
            temp = Deleted ? 1 : 0;
            cmd.Parameters[4].Value = temp;

            cmd.ExecuteNonQuery();

        }
        
        /// <summary>
        /// Orders rows by table name with a logical string comparer so that queued rows from the
        /// same table sort together; baserow2 must not be null.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate? baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
        
        /// <summary>
        /// Creates a new command on each call and never disposes it; the caller owns the
        /// connection, which must already be open.
        /// </summary>
        public void FastInsert(SQLiteConnection connection)
        {
            string sql = "INSERT OR REPLACE INTO cropvarieties (cropvarietyid,cropvariety,obsolete,cropid,deleted) VALUES (@cropvarietyid,@cropvariety,@obsolete,@cropid,@deleted);";

            var cmd = connection.CreateCommand();
            cmd.CommandText = sql;

            cmd.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
            long temp = Obsolete ? 1 : 0;
            cmd.Parameters.AddWithValue("@obsolete", temp);
            cmd.Parameters.AddWithValue("@cropvariety",Description);
            cmd.Parameters.AddWithValue("@cropid",CropID);
            temp = Deleted ? 1 : 0;
            cmd.Parameters.AddWithValue("@deleted", temp);

            cmd.ExecuteNonQuery();

        }

    }

}
