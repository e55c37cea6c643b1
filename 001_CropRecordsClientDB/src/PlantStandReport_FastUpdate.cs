/*
 * Holds one plant-stand report row as plain fields for batched writing. Sync factories fill it and
 * add it to a FastUpdates list. FastInsert2 later writes it through a shared SQLite command
 * wrapper, building the command only when ReuseCommand is false and otherwise just rebinding
 * values. CompareTo orders rows by table name so that rows of one table can be grouped.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB
{
    public class PlantStandReport_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {

        public string TableName { get; set; } = @"plantstandreports";
        public Guid UniqueRowID { get { return this.PlantStandReportID; } }
        public Guid PlantStandReportID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public string Description = "";
        public long ReportDateTicks = DateTime.Now.Ticks;
        public Boolean Deleted;
        /// <summary>
        /// When ReuseCommand is false, any previous Cmd1 is disposed and a new command with six
        /// parameters is prepared. When it is true, Cmd1 from an earlier call must already hold
        /// this same query.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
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
                
                
                // INSERT OR REPLACE lets one path serve both new rows and updates: a row that
                // conflicts on a unique key is replaced in full.
                var query = @"INSERT OR REPLACE INTO plantstandreports (plantstandreportid,deleted,farmid,farmcontactid,description,reportdateticks) VALUES (@plantstandreportid,@deleted,@farmid,@farmcontactid,@description,@reportdateticks);";
                cmd.CommandText = query;
                
                var param11 = cmd.CreateParameter();
                var param12 = cmd.CreateParameter();
                var param13 = cmd.CreateParameter();
                var param14 = cmd.CreateParameter();
                var param15 = cmd.CreateParameter();
                var param16 = cmd.CreateParameter();

                param11.ParameterName = @"@plantstandreportid";
                param12.ParameterName = @"@deleted";
                param13.ParameterName = @"@farmid";
                param14.ParameterName = @"@farmcontactid";
                param15.ParameterName = @"@description";
                param16.ParameterName = @"@reportdateticks";
                // Parameters are later addressed by position, so this add order (id, deleted,
                // farm, contact, description, ticks) must match the indexes used below.
                cmd.Parameters.Add(param11);
                cmd.Parameters.Add(param12);
                cmd.Parameters.Add(param13);
                cmd.Parameters.Add(param14);
                cmd.Parameters.Add(param15);
                cmd.Parameters.Add(param16);
            }
            //the values for param[0] don't have to be changed each time; but setting them just in case we are reusing a prepared command from a previous call

            cmd.Parameters[0].Value = this.PlantStandReportID;
                          
            // Stored as 1L or 0L, the same encoding PlantStandReport uses.
            var dl = Deleted == true ? 1L : 0L;
            cmd.Parameters[1].Value = dl;
            cmd.Parameters[2].Value = this.FarmID;
            cmd.Parameters[3].Value = this.FarmContactID;
            cmd.Parameters[4].Value = this.Description;
            cmd.Parameters[5].Value = this.ReportDateTicks;

                        
            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Compares only TableName with StringLogicalComparer, so any two rows of the same table
        /// compare as 0 regardless of their IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            var ret = CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
            return ret;
        }
    }

    
}
