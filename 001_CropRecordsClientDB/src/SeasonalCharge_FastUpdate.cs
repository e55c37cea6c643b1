/*
 * Holds one seasonal charge row in plain fields and writes it to the seasonalcharges SQLite table
 * with INSERT OR REPLACE, which replaces any existing row that conflicts on a unique key.
 * FastInsert2 works through a shared command wrapper. A caller passes ReuseCommand false to build
 * the command and its sixteen parameters, then true on later rows so only the values are
 * reassigned before each execute. CompareTo orders rows by table name using a logical string
 * comparer.
 */
using System;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsCore;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class SeasonalCharge_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        #region IBaseRow_FastUpdate

        /// <summary>
        /// Written unchanged to the timestampticks column.
        /// </summary>
        public long TimeStampTicks;
        public bool NotChargeable;
        public bool Deleted;

        /// <summary>
        /// For the fast-update interface, the row's identity is its seasonal charge id.
        /// </summary>
        public Guid UniqueRowID => SeasonalChargeID;

        /// <summary>
        /// Starts as seasonalcharges and can be changed. CompareTo uses it, but the SQL text always
        /// targets seasonalcharges.
        /// </summary>
        public string TableName
        {
            get => _TableName;
            set => _TableName = value;
        }

        /// <summary>
        /// commandWrapper must be a CommandWrapperSQLite or the cast throws. When ReuseCommand is
        /// true, Cmd1 must already hold this insert with its sixteen parameters in this order,
        /// because values are assigned by index.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Cast to the SQLite command wrapper
            var cmdWrapper = (CommandWrapperSQLite)commandWrapper;
            var cmd = cmdWrapper.Cmd1;

            // A fresh command is built whenever reuse is off, and any previous Cmd1 is disposed
            // before it is replaced.
            if (!ReuseCommand)
            {
                // If Cmd1 is null, then create it. Otherwise, dispose of the previous one and create a new one
                if (cmdWrapper.Cmd1 == null)
                {
                    cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
                }
                else
                {
                    cmdWrapper.Cmd1.Dispose();
                    cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
                }
                cmd = cmdWrapper.Cmd1;

                // Clear everything in the parameters for each new command
                cmd.Parameters.Clear();

                // Each placeholder here must match a parameter name set below, or the insert fails
                // to bind.
                string sql = @"INSERT OR REPLACE INTO seasonalcharges (seasonalchargeid,deleted,companyid,growerid,season,farmid,fieldid,cropplantingid,fieldworkorderid,seasonalchargetype,seasonalchargedetails,seasonalchargedescription,timestampticks,createdbycontactid,seasonalchargejson,notchargeable) VALUES (@seasonalchargeid,@deleted,@companyid,@growerid,@season,@farmid,@fieldid,@cropplantingid,@fieldworkorderid,@seasonalchargetype,@seasonalchargedetails,@seasonalchargedescription,@timestampticks,@createdbycontactid,@seasonalchargejson,@notchargeable);";

                cmd.CommandText = sql;

                // Create parameters and add them to the command
                SQLiteParameter Par_1 = cmd.CreateParameter();
                SQLiteParameter Par_2 = cmd.CreateParameter();
                SQLiteParameter Par_3 = cmd.CreateParameter();
                SQLiteParameter Par_4 = cmd.CreateParameter();
                SQLiteParameter Par_5 = cmd.CreateParameter();
                SQLiteParameter Par_6 = cmd.CreateParameter();
                SQLiteParameter Par_7 = cmd.CreateParameter();
                SQLiteParameter Par_8 = cmd.CreateParameter();
                SQLiteParameter Par_9 = cmd.CreateParameter();
                SQLiteParameter Par_10 = cmd.CreateParameter();
                SQLiteParameter Par_11 = cmd.CreateParameter();
                SQLiteParameter Par_12 = cmd.CreateParameter();
                SQLiteParameter Par_13 = cmd.CreateParameter();
                SQLiteParameter Par_14 = cmd.CreateParameter();
                SQLiteParameter Par_15 = cmd.CreateParameter();
                SQLiteParameter Par_16 = cmd.CreateParameter();

                // Only the names tie the parameters to the SQL text; their positions come from the
                // Add order.
                Par_1.ParameterName = "@seasonalchargeid";
                Par_2.ParameterName = "@deleted";
                Par_3.ParameterName = "@companyid";
                Par_4.ParameterName = "@growerid";
                Par_5.ParameterName = "@season";
                Par_6.ParameterName = "@farmid";
                Par_7.ParameterName = "@fieldid";
                Par_8.ParameterName = "@cropplantingid";
                Par_9.ParameterName = "@fieldworkorderid";
                Par_10.ParameterName = "@seasonalchargetype";
                Par_11.ParameterName = "@seasonalchargedetails";
                Par_12.ParameterName = "@seasonalchargedescription";
                Par_13.ParameterName = "@timestampticks";
                Par_14.ParameterName = "@createdbycontactid";
                Par_15.ParameterName = "@seasonalchargejson";
                Par_16.ParameterName = "@notchargeable";

                // This Add order fixes indexes 0 to 15, which the value assignments below depend
                // on.
                cmd.Parameters.Add(Par_1);
                cmd.Parameters.Add(Par_2);
                cmd.Parameters.Add(Par_3);
                cmd.Parameters.Add(Par_4);
                cmd.Parameters.Add(Par_5);
                cmd.Parameters.Add(Par_6);
                cmd.Parameters.Add(Par_7);
                cmd.Parameters.Add(Par_8);
                cmd.Parameters.Add(Par_9);
                cmd.Parameters.Add(Par_10);
                cmd.Parameters.Add(Par_11);
                cmd.Parameters.Add(Par_12);
                cmd.Parameters.Add(Par_13);
                cmd.Parameters.Add(Par_14);
                cmd.Parameters.Add(Par_15);
                cmd.Parameters.Add(Par_16);
            }

            // Assign the parameter values for this row
            cmd.Parameters[0].Value = this.SeasonalChargeID;
            // Deleted is stored as the integer 1 or 0.
            long seasonalchargeDeleted = (this.Deleted == true) ? 1 : 0;
            cmd.Parameters[1].Value = seasonalchargeDeleted;
            cmd.Parameters[2].Value = this.CompanyID;
            cmd.Parameters[3].Value = this.GrowerID;
            cmd.Parameters[4].Value = this.Season;
            cmd.Parameters[5].Value = this.FarmID;
            cmd.Parameters[6].Value = this.FieldID;
            cmd.Parameters[7].Value = this.CropPlantingID;
            cmd.Parameters[8].Value = this.FieldWorkOrderID;
            cmd.Parameters[9].Value = this.SeasonalChargeType;
            cmd.Parameters[10].Value = this.SeasonalChargeDetails;
            cmd.Parameters[11].Value = this.SeasonalChargeDescription;
            cmd.Parameters[12].Value = this.TimeStampTicks;
            cmd.Parameters[13].Value = this.CreatedByContactID;
            cmd.Parameters[14].Value = this.SeasonalChargeJson;
            cmd.Parameters[15].Value = this.NotChargeable;

            // Execute the command
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares TableName only, so two rows for the same table compare as equal whatever their
        /// ids. A null baserow2 throws when its TableName is read.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);

        }
        #endregion

        /// <summary>
        /// Guid fields default to Guid.Empty and strings to empty, so an unset field is written as
        /// those values, not as NULL.
        /// </summary>
        public Guid SeasonalChargeID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public Guid GrowerID = Guid.Empty;
        public string Season = "";
        public Guid FarmID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public Guid FieldWorkOrderID = Guid.Empty;
        public string SeasonalChargeType = "";
        public string SeasonalChargeDetails = "";
        public string SeasonalChargeDescription = "";
        public Guid CreatedByContactID = Guid.Empty;
        public string SeasonalChargeJson = "";
        private string _TableName = "seasonalcharges";
    }
}
