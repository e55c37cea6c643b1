/*
 * Plain field copy of a seed rate unit used for bulk writes: FastInsert2 writes it with INSERT OR
 * REPLACE through a command held on a shared SQLite command wrapper, building that command only
 * when asked and otherwise reusing it, and CompareTo sorts such rows by table name.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
    public class SeedRateUnit_FastUpdate : IBaseRow_FastUpdate, System.IComparable<IBaseRow_FastUpdate>
    {
        public System.Guid SeedRateUnitID = Guid.Empty;
        public string UnitOf = "";
        public string UnitPer = "";
        public string Unit = "";

        public Int64 SortOrder = DateTime.Now.Ticks;

        public bool Deleted;

        #region  Properties


        public string TableName { get; set; } = "seedrateunits";


        /// <summary>
        /// The row key used by this interface is the unit's ID.
        /// </summary>
        public Guid UniqueRowID { get => SeedRateUnitID; }


        #endregion
        #region Constructors

        public SeedRateUnit_FastUpdate()
        {

        }

        #endregion Constructors
        #region Operations


        /// <summary>
        /// With ReuseCommand true, Cmd1 must already hold this exact statement and parameter list
        /// from an earlier call with false, since it is used unchanged.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Only the SQLite wrapper is accepted; any other ICommandWrapper makes this cast
            // throw.
            CommandWrapperSQLite cmdwp = (CommandWrapperSQLite)commandWrapper;
            System.Data.SQLite.SQLiteCommand cmd = cmdwp.Cmd1;
            Int64 DelVal;

            // A new command is built on the wrapper's connection; any earlier Cmd1 is disposed
            // first.
            if (!ReuseCommand)
            {
                if (cmdwp.Cmd1 == null)
                {
                    cmdwp.Cmd1 = cmdwp.Connection.CreateCommand();
                }
                else
                {
                    cmdwp.Cmd1.Dispose();
                    cmdwp.Cmd1 = cmdwp.Connection.CreateCommand();
                }


                cmd = cmdwp.Cmd1;
                cmd.Parameters.Clear();

                // Create the new command
                string sqlexecute = "INSERT OR REPLACE INTO seedrateunits (seedrateunitid,seedrateunit,unitof,unitper,sortorder,deleted) " +
                                    "VALUES (@seedrateunitid,@seedrateunit,@unitof,@unitper,@sortorder,@deleted);";


                // INSERT OR REPLACE replaces a row that clashes on a unique key instead of
                // failing, so rewriting an existing unit overwrites it.
                cmd.CommandText = sqlexecute;
                // add all the parameters.
                var p1 = cmd.CreateParameter();
                var p2 = cmd.CreateParameter();
                var p3 = cmd.CreateParameter();
                var p4 = cmd.CreateParameter();
                var p5 = cmd.CreateParameter();
                var p6 = cmd.CreateParameter();


                p1.ParameterName = "@seedrateunitid";
                p2.ParameterName = "@seedrateunit";
                p3.ParameterName = "@unitof";
                p4.ParameterName = "@unitper";
                p5.ParameterName = "@sortorder";
                p6.ParameterName = "@deleted";


                cmd.Parameters.Add(p1);
                cmd.Parameters.Add(p2);
                cmd.Parameters.Add(p3);
                cmd.Parameters.Add(p4);
                cmd.Parameters.Add(p5);
                cmd.Parameters.Add(p6);
            }
            // Values are set by position, so indices 0 to 5 must follow the order in which the
            // parameters were added above.
            cmd.Parameters[0].Value = SeedRateUnitID;
            cmd.Parameters[1].Value = Unit;
            cmd.Parameters[2].Value = UnitOf;
            cmd.Parameters[3].Value = UnitPer;
            cmd.Parameters[4].Value = SortOrder;
            DelVal = Deleted == true ? 1 : 0;
            cmd.Parameters[5].Value = DelVal;

            cmd.ExecuteNonQuery();



        }




        /// <summary>
        /// Enable sorting by data grid
        /// </summary>
        /// <param name="baserow2"></param>
        /// <returns></returns>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Rows are ordered by table name alone, so rows of the same table sort next to each
            // other.
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
        #endregion Operations
    }
}
