/*
 * Holds one herbicidezoneconfigs row as plain fields and writes it with a single INSERT OR REPLACE
 * through a shared command wrapper, for batched sync updates that skip the load-then-save path.
 * FastInsert2 either builds a fresh command with five parameters or reuses the one already in the
 * wrapper. It then binds this row's values by position and executes. CompareTo orders rows by
 * table name.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class HerbicideZoneConfig_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public string TableName { get; set; } = "herbicidezoneconfigs";

        public Guid HerbicideZoneConfigID = System.Guid.Empty;

        public Guid HerbicideID = System.Guid.Empty;

        public Guid ZoneConfigID = System.Guid.Empty;


        public bool Obsolete;

        public bool Deleted;
        public Guid UniqueRowID => HerbicideZoneConfigID;

        public HerbicideZoneConfig_FastUpdate()
        {
        }

        /// <summary>
        /// With ReuseCommand true, Cmd1 must already hold this table's INSERT and its five
        /// parameters, because only the values are replaced. Otherwise any previous command is
        /// disposed and a new one is built on the wrapper's connection.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cmdWrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = (cmdWrapper).Cmd1;

            if (!ReuseCommand)
            {

                if ((cmdWrapper).Cmd1 == null)
                {
                    (cmdWrapper).Cmd1 = ((cmdWrapper).Connection.CreateCommand());
                }
                else
                {
                    ((cmdWrapper).Cmd1).Dispose();
                    (cmdWrapper).Cmd1 = ((cmdWrapper).Connection.CreateCommand());
                }
                cmd = (cmdWrapper).Cmd1;

                cmd.Parameters.Clear();

                // INSERT OR REPLACE lets one statement handle both a new row and a row whose key
                // already exists in the table.
                string SQL = "INSERT OR REPLACE INTO herbicidezoneconfigs (herbicidezoneconfigid,zoneconfigid,herbicideid,obsolete,deleted) VALUES (@herbicidezoneconfigid,@zoneconfigid,@herbicideid,@obsolete,@deleted);";
                cmd.CommandText = SQL;



                SQLiteParameter herbicidezoneconfigid = cmd.CreateParameter();
                SQLiteParameter zoneconfigid = cmd.CreateParameter();
                SQLiteParameter herbicideid = cmd.CreateParameter();
                SQLiteParameter obsolete = cmd.CreateParameter();
                SQLiteParameter deleted = cmd.CreateParameter();


                herbicidezoneconfigid.ParameterName = "@herbicidezoneconfigid";
                zoneconfigid.ParameterName = "@zoneconfigid";
                herbicideid.ParameterName = "@herbicideid";
                obsolete.ParameterName = "@obsolete";
                deleted.ParameterName = "@deleted";


                cmd.Parameters.Add(herbicidezoneconfigid);
                cmd.Parameters.Add(zoneconfigid);
                cmd.Parameters.Add(herbicideid);
                cmd.Parameters.Add(obsolete);
                cmd.Parameters.Add(deleted);

            }
            // Values are set by index, so indexes 0 to 4 must stay in the same order the
            // parameters were added above.
            cmd.Parameters[0].Value = HerbicideZoneConfigID;
            cmd.Parameters[1].Value = ZoneConfigID;
            cmd.Parameters[2].Value = HerbicideID;

            long obsolete_int = Obsolete ? 1 : 0;
            cmd.Parameters[3].Value = obsolete_int;
            long deleted_int = Deleted ? 1 : 0;
            cmd.Parameters[4].Value = deleted_int;


            cmd.ExecuteNonQuery();

        }

        /// <summary>
        /// Sorting with this comparer puts rows of the same table next to each other, which is when
        /// Cmd1 can be reused from one call to the next.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
