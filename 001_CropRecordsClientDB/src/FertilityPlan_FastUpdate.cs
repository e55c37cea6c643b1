/*
 * Holds a fertility plan's column values as plain fields and writes them into fertilityplans
 * through a shared command wrapper. FastInsert2 either builds an INSERT OR REPLACE command with
 * nine positional parameters or reuses the one already on the wrapper, then fills in the values
 * and executes it. Unlike FertilityPlan.Save, it takes no lock, calls no revision method and
 * raises no change event.
 */
using System;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB_Standard.Database;
using System.Data.SQLite;
using System.ComponentModel;
using CropRecordsCore;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class FertilityPlan_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public string TableName { get; set; } = "fertilityplans";
        public Guid UniqueRowID
        {
            get
            {
                return FertilityPlanID;
            }
        }

        /// <summary>
        /// This value is also returned by UniqueRowID.
        /// </summary>
        public Guid FertilityPlanID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public int CropYear;
        public System.DateTime DateCreated = DateTime.UtcNow;
        public string Description = "";
        public bool Deleted;

        public string FertilityPlanTitle = "";
        public Guid PriceListID = Guid.Empty;

        /// <summary>
        /// The wrapper must be a CommandWrapperSQLite, or the cast throws InvalidCastException.
        /// With ReuseCommand true, Cmd1 must already hold the command built by an earlier call with
        /// false on the same wrapper; with false, any previous Cmd1 is disposed and replaced by a
        /// new command.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            System.Data.SQLite.SQLiteCommand cmd = ((CommandWrapperSQLite)commandWrapper).Cmd1;
            if (!ReuseCommand)
            {
                if (((CommandWrapperSQLite)commandWrapper).Cmd1 == null)
                {
                    ((CommandWrapperSQLite)commandWrapper).Cmd1 = ((CommandWrapperSQLite)commandWrapper).Connection.CreateCommand();
                }
                else
                {
                    ((CommandWrapperSQLite)commandWrapper).Cmd1.Dispose();
                    ((CommandWrapperSQLite)commandWrapper).Cmd1 = ((CommandWrapperSQLite)commandWrapper).Connection.CreateCommand();
                }
                cmd = ((CommandWrapperSQLite)commandWrapper).Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE lets one statement both add a new plan and overwrite the
                // existing row when the insert would violate a uniqueness constraint.
                string MyQuery = "INSERT OR REPLACE INTO fertilityplans (fertilityplanid,deleted,farmcontactid,farmid,cropyear,datecreated,description,fertilityplantitle,pricelistid) VALUES (@fertilityplanid,@deleted,@farmcontactid,@farmid,@cropyear,@datecreated,@description,@fertilityplantitle,@pricelistid);";
                cmd.CommandText = MyQuery;


                // Parameters are added in this fixed order and later filled by index, so
                // Parameters[0] is @fertilityplanid and Parameters[8] is @pricelistid; reordering
                // either list assigns values to the wrong columns.
                System.Data.SQLite.SQLiteParameter Param0 = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter Param1 = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter Param2 = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter Param3 = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter Param4 = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter Param5 = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter Param6 = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter Param7 = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter Param8 = cmd.CreateParameter();
                Param0.ParameterName = "@fertilityplanid";
                Param1.ParameterName = "@deleted";
                Param2.ParameterName = "@farmcontactid";
                Param3.ParameterName = "@farmid";
                Param4.ParameterName = "@cropyear";
                Param5.ParameterName = "@datecreated";
                Param6.ParameterName = "@description";
                Param7.ParameterName = "@fertilityplantitle";
                Param8.ParameterName = "@pricelistid";
                cmd.Parameters.Add(Param0);
                cmd.Parameters.Add(Param1);
                cmd.Parameters.Add(Param2);
                cmd.Parameters.Add(Param3);
                cmd.Parameters.Add(Param4);
                cmd.Parameters.Add(Param5);
                cmd.Parameters.Add(Param6);
                cmd.Parameters.Add(Param7);
                cmd.Parameters.Add(Param8);

            }




            //update params
            cmd.Parameters[0].Value = FertilityPlanID;
            // Deleted is stored as a 64-bit 0 or 1, matching what FertilityPlan.Load casts back to
            // long.
            long ideleted;
            ideleted = Deleted ? 1 : 0;
            cmd.Parameters[1].Value = ideleted;
            cmd.Parameters[2].Value = FarmContactID;
            cmd.Parameters[3].Value = FarmID;
            cmd.Parameters[4].Value = CropYear;
            // Stored as Ticks, the same encoding FertilityPlan.Load turns back into a UTC
            // DateTime.
            cmd.Parameters[5].Value = DateCreated.Ticks;
            cmd.Parameters[6].Value = Description;
            cmd.Parameters[7].Value = FertilityPlanTitle;
            cmd.Parameters[8].Value = PriceListID;

            // and execute it
            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Orders only by TableName through StringLogicalComparer; row ids and values play no part.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
