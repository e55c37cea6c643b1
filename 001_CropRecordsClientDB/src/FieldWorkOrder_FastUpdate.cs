/*
 * Holds one field work order row as plain public fields and writes it to the SQLite
 * fieldworkorders table with a single INSERT OR REPLACE. FastInsert2 keeps its command on the
 * wrapper's Cmd1. A caller writing many rows can therefore build the statement and its 35
 * parameters once with ReuseCommand false, then pass true for each later row so that only the
 * values are reset. Booleans are written as 0 or 1 and dates as tick counts. CompareTo orders rows
 * by table name only, which groups rows of the same table when sorted.
 */
namespace CropRecordsClientDB
{
    using System;
    using CropRecordsPCL.Helper;
    using CropRecordsPCL.Models;
    using System.ComponentModel;
    using System.Data.SQLite;

    public class FieldWorkOrder_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Row key: UniqueRowID returns it, and it is bound to the fieldworkorderid column.
        /// </summary>
        public Guid FieldWorkOrderID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        /// <summary>
        /// Field initialisers run for each instance, so a date that is never set holds the UTC time
        /// the object was built rather than a blank value.
        /// </summary>
        public DateTime WorkOrderDate = DateTime.UtcNow;
        public bool ApprovedByConsultant;
        public bool ApprovedByFarmer;
        public bool Completed;
        public bool CompletedWithChanges;
        public bool CancelledByConsultant;
        public bool CancelledByFarmer;
        public DateTime WindowStart = DateTime.UtcNow;
        public DateTime WindowEnd = DateTime.UtcNow;
        /// <summary>
        /// Written to the column fieldworkorderwindow, not to a column named window.
        /// </summary>
        public string Window = "";
        public string Notes = "";
        public string Description = "";
        /// <summary>
        /// Bound as a double, so fractional acres such as 12.5 keep their fraction.
        /// </summary>
        public double Acres;
        public bool IsFertilizerWorkOrder;
        public bool IsSeedWorkOrder;
        public bool IsFieldWorkWorkOrder;
        public bool IsVariableRateWorkOrder;
        public bool IsSprayWorkOrder;
        public bool IsHarvestWorkOrder;
        public bool IsSoilTestWorkOrder;
        public bool IsWeedObservationWorkOrder;
        public Guid FieldID = Guid.Empty;
        public Guid FieldRegionID = Guid.Empty;
        public bool Deleted;
        public bool IsMappingWorkOrder;
        public bool IsReportingWorkOrder;
        public string Season = "";
        public string WorkOrderSubType = "";
        public Guid CompanyID = Guid.Empty;
        public Guid WorkOrderSubTypeID1 = Guid.Empty;
        public bool IsSwatMapsWorkOrder;
        public bool IsGroundTruthWorkOrder;

        #region IBaseRow_FastUpdate members
        /// <summary>
        /// Identifies the row by its work order ID alone; the other Guid fields play no part in it.
        /// </summary>
        public Guid UniqueRowID => FieldWorkOrderID;

        /// <summary>
        /// Writes this row through the wrapper's Cmd1. With ReuseCommand false the command is
        /// rebuilt from scratch. With true, Cmd1 must already be the command an earlier call of
        /// this method built, since values are set by position 0 to 34 without checking the text or
        /// the parameter count.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException for any other wrapper type, so this row can
            // only be written through the SQLite wrapper.
            CommandWrapperSQLite myWrapper = (CommandWrapperSQLite)commandWrapper;
            // Read before the branch so the reuse path uses Cmd1 as it is; if Cmd1 is null and
            // ReuseCommand is true, the first Parameters access below throws
            // NullReferenceException.
            SQLiteCommand cmd = myWrapper.Cmd1;

            if (!ReuseCommand)
            {
                if (myWrapper.Cmd1 == null)
                {
                    myWrapper.Cmd1 = myWrapper.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before the field is overwritten, so its
                    // resources are released now instead of being left for collection.
                    myWrapper.Cmd1.Dispose();
                    myWrapper.Cmd1 = myWrapper.Connection.CreateCommand();
                }

                cmd = myWrapper.Cmd1;
                // The new command starts with no parameters, and the clear keeps the list empty so
                // the 35 adds below land at indexes 0 to 34.
                cmd.Parameters.Clear();

                // INSERT OR REPLACE turns a clash with a primary key or unique constraint into a
                // replacement: SQLite deletes the clashing row and inserts this one instead of
                // failing. The table name is fixed in this text and does not follow TableName.
                var commandText = "INSERT OR REPLACE INTO fieldworkorders (fieldworkorderid,cropplantingid,farmcontactid,workorderdate,approvedbyconsultant,approvedbyfarmer,completed,completedwithchanges,cancelledbyconsultant,cancelledbyfarmer,windowstart,windowend,fieldworkorderwindow,notes,description,acres,isfertilizerworkorder,isseedworkorder,isfieldworkworkorder,isvariablerateworkorder,issprayworkorder,isharvestworkorder,issoiltestworkorder,isweedobservationworkorder,fieldid,fieldregionid,deleted,ismappingworkorder,isreportingworkorder,season,workordersubtype,companyid,workordersubtypeid1,isswatmapsworkorder,isgroundtruthworkorder) VALUES (@fieldworkorderid,@cropplantingid,@farmcontactid,@workorderdate,@approvedbyconsultant,@approvedbyfarmer,@completed,@completedwithchanges,@cancelledbyconsultant,@cancelledbyfarmer,@windowstart,@windowend,@fieldworkorderwindow,@notes,@description,@acres,@isfertilizerworkorder,@isseedworkorder,@isfieldworkworkorder,@isvariablerateworkorder,@issprayworkorder,@isharvestworkorder,@issoiltestworkorder,@isweedobservationworkorder,@fieldid,@fieldregionid,@deleted,@ismappingworkorder,@isreportingworkorder,@season,@workordersubtype,@companyid,@workordersubtypeid1,@isswatmapsworkorder,@isgroundtruthworkorder);";
                cmd.CommandText = commandText;

                // Parameters get only a name here; their values are set below on every call,
                // including reuse calls.
                var parm1 = cmd.CreateParameter();
                var parm2 = cmd.CreateParameter();
                var parm3 = cmd.CreateParameter();
                var parm4 = cmd.CreateParameter();
                var parm5 = cmd.CreateParameter();
                var parm6 = cmd.CreateParameter();
                var parm7 = cmd.CreateParameter();
                var parm8 = cmd.CreateParameter();
                var parm9 = cmd.CreateParameter();
                var parm10 = cmd.CreateParameter();
                var parm11 = cmd.CreateParameter();
                var parm12 = cmd.CreateParameter();
                var parm13 = cmd.CreateParameter();
                var parm14 = cmd.CreateParameter();
                var parm15 = cmd.CreateParameter();
                var parm16 = cmd.CreateParameter();
                var parm17 = cmd.CreateParameter();
                var parm18 = cmd.CreateParameter();
                var parm19 = cmd.CreateParameter();
                var parm20 = cmd.CreateParameter();
                var parm21 = cmd.CreateParameter();
                var parm22 = cmd.CreateParameter();
                var parm23 = cmd.CreateParameter();
                var parm24 = cmd.CreateParameter();
                var parm25 = cmd.CreateParameter();
                var parm26 = cmd.CreateParameter();
                var parm27 = cmd.CreateParameter();
                var parm28 = cmd.CreateParameter();
                var parm29 = cmd.CreateParameter();
                var parm30 = cmd.CreateParameter();
                var parm31 = cmd.CreateParameter();
                var parm32 = cmd.CreateParameter();
                var parm33 = cmd.CreateParameter();
                var parm34 = cmd.CreateParameter();
                var parm35 = cmd.CreateParameter();
                // Each name must match a placeholder in the VALUES list of the command text
                // exactly.
                parm1.ParameterName = "@fieldworkorderid";
                parm2.ParameterName = "@cropplantingid";
                parm3.ParameterName = "@farmcontactid";
                parm4.ParameterName = "@workorderdate";
                parm5.ParameterName = "@approvedbyconsultant";
                parm6.ParameterName = "@approvedbyfarmer";
                parm7.ParameterName = "@completed";
                parm8.ParameterName = "@completedwithchanges";
                parm9.ParameterName = "@cancelledbyconsultant";
                parm10.ParameterName = "@cancelledbyfarmer";
                parm11.ParameterName = "@windowstart";
                parm12.ParameterName = "@windowend";
                parm13.ParameterName = "@fieldworkorderwindow";
                parm14.ParameterName = "@notes";
                parm15.ParameterName = "@description";
                parm16.ParameterName = "@acres";
                parm17.ParameterName = "@isfertilizerworkorder";
                parm18.ParameterName = "@isseedworkorder";
                parm19.ParameterName = "@isfieldworkworkorder";
                parm20.ParameterName = "@isvariablerateworkorder";
                parm21.ParameterName = "@issprayworkorder";
                parm22.ParameterName = "@isharvestworkorder";
                parm23.ParameterName = "@issoiltestworkorder";
                parm24.ParameterName = "@isweedobservationworkorder";
                parm25.ParameterName = "@fieldid";
                parm26.ParameterName = "@fieldregionid";
                parm27.ParameterName = "@deleted";
                parm28.ParameterName = "@ismappingworkorder";
                parm29.ParameterName = "@isreportingworkorder";
                parm30.ParameterName = "@season";
                parm31.ParameterName = "@workordersubtype";
                parm32.ParameterName = "@companyid";
                parm33.ParameterName = "@workordersubtypeid1";
                parm34.ParameterName = "@isswatmapsworkorder";
                parm35.ParameterName = "@isgroundtruthworkorder";
                // The add order fixes each parameter's index, parm1 at 0 through parm35 at 34, and
                // the value lines below rely on it. Adding or moving a column means changing the
                // text, the names, this order and the indexes together.
                cmd.Parameters.Add(parm1);
                cmd.Parameters.Add(parm2);
                cmd.Parameters.Add(parm3);
                cmd.Parameters.Add(parm4);
                cmd.Parameters.Add(parm5);
                cmd.Parameters.Add(parm6);
                cmd.Parameters.Add(parm7);
                cmd.Parameters.Add(parm8);
                cmd.Parameters.Add(parm9);
                cmd.Parameters.Add(parm10);
                cmd.Parameters.Add(parm11);
                cmd.Parameters.Add(parm12);
                cmd.Parameters.Add(parm13);
                cmd.Parameters.Add(parm14);
                cmd.Parameters.Add(parm15);
                cmd.Parameters.Add(parm16);
                cmd.Parameters.Add(parm17);
                cmd.Parameters.Add(parm18);
                cmd.Parameters.Add(parm19);
                cmd.Parameters.Add(parm20);
                cmd.Parameters.Add(parm21);
                cmd.Parameters.Add(parm22);
                cmd.Parameters.Add(parm23);
                cmd.Parameters.Add(parm24);
                cmd.Parameters.Add(parm25);
                cmd.Parameters.Add(parm26);
                cmd.Parameters.Add(parm27);
                cmd.Parameters.Add(parm28);
                cmd.Parameters.Add(parm29);
                cmd.Parameters.Add(parm30);
                cmd.Parameters.Add(parm31);
                cmd.Parameters.Add(parm32);
                cmd.Parameters.Add(parm33);
                cmd.Parameters.Add(parm34);
                cmd.Parameters.Add(parm35);
            }

            // Values are set by index on every call, reuse or not, so each call writes this
            // object's current fields.
            cmd.Parameters[0].Value = this.FieldWorkOrderID;
            cmd.Parameters[1].Value = this.CropPlantingID;
            cmd.Parameters[2].Value = this.FarmContactID;
            // Dates are stored as Ticks, an integer count of 100-nanosecond units where one day is
            // 864,000,000,000. The DateTime Kind is not stored, so a reader gets back only the
            // bare count.
            cmd.Parameters[3].Value = this.WorkOrderDate.Ticks;
            // Each bool is widened to a long, so true is written as 1 and false as 0.
            long approvedByConsultantValue = this.ApprovedByConsultant ? 1 : 0;
            cmd.Parameters[4].Value = approvedByConsultantValue;
            long approvedByFarmerValue = this.ApprovedByFarmer ? 1 : 0;
            cmd.Parameters[5].Value = approvedByFarmerValue;
            long completedValue = this.Completed ? 1 : 0;
            cmd.Parameters[6].Value = completedValue;
            long completedWithChangesValue = this.CompletedWithChanges ? 1 : 0;
            cmd.Parameters[7].Value = completedWithChangesValue;
            long cancelledByConsultantValue = this.CancelledByConsultant ? 1 : 0;
            cmd.Parameters[8].Value = cancelledByConsultantValue;
            long cancelledByFarmerValue = this.CancelledByFarmer ? 1 : 0;
            cmd.Parameters[9].Value = cancelledByFarmerValue;
            // Both window ends are stored as ticks too, so a window of one hour has ends that
            // differ by 36,000,000,000.
            cmd.Parameters[10].Value = this.WindowStart.Ticks;
            cmd.Parameters[11].Value = this.WindowEnd.Ticks;
            // The empty-string initialisers mean text fields that were never set are written as
            // empty text.
            cmd.Parameters[12].Value = this.Window;
            cmd.Parameters[13].Value = this.Notes;
            cmd.Parameters[14].Value = this.Description;
            cmd.Parameters[15].Value = this.Acres;
            long isFertilizerValue = this.IsFertilizerWorkOrder ? 1 : 0;
            cmd.Parameters[16].Value = isFertilizerValue;
            long isSeedValue = this.IsSeedWorkOrder ? 1 : 0;
            cmd.Parameters[17].Value = isSeedValue;
            long isFieldWorkValue = this.IsFieldWorkWorkOrder ? 1 : 0;
            cmd.Parameters[18].Value = isFieldWorkValue;
            long isVariableRateValue = this.IsVariableRateWorkOrder ? 1 : 0;
            cmd.Parameters[19].Value = isVariableRateValue;
            long isSprayValue = this.IsSprayWorkOrder ? 1 : 0;
            cmd.Parameters[20].Value = isSprayValue;
            long isHarvestValue = this.IsHarvestWorkOrder ? 1 : 0;
            cmd.Parameters[21].Value = isHarvestValue;
            long isSoilTestValue = this.IsSoilTestWorkOrder ? 1 : 0;
            cmd.Parameters[22].Value = isSoilTestValue;
            long isWeedObservationValue = this.IsWeedObservationWorkOrder ? 1 : 0;
            cmd.Parameters[23].Value = isWeedObservationValue;
            // FieldID and FieldRegionID are bound as Guid values; one that was never set goes in
            // as Guid.Empty, not as null.
            cmd.Parameters[24].Value = this.FieldID;
            cmd.Parameters[25].Value = this.FieldRegionID;
            long deletedValue = this.Deleted ? 1 : 0;
            cmd.Parameters[26].Value = deletedValue;
            long isMappingValue = this.IsMappingWorkOrder ? 1 : 0;
            cmd.Parameters[27].Value = isMappingValue;
            long isReportingValue = this.IsReportingWorkOrder ? 1 : 0;
            cmd.Parameters[28].Value = isReportingValue;
            cmd.Parameters[29].Value = this.Season;
            cmd.Parameters[30].Value = this.WorkOrderSubType;
            cmd.Parameters[31].Value = this.CompanyID;
            cmd.Parameters[32].Value = this.WorkOrderSubTypeID1;
            long isSwatMapsValue = this.IsSwatMapsWorkOrder ? 1 : 0;
            cmd.Parameters[33].Value = isSwatMapsValue;
            long isGroundTruthValue = this.IsGroundTruthWorkOrder ? 1 : 0;
            cmd.Parameters[34].Value = isGroundTruthValue;

            // Runs the statement once for this row; any SQLite exception is not caught here and
            // reaches the caller.
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares TableName only, so rows of this class with the default name are not ordered by
        /// ID; sorting a mixed list of row types groups rows of the same table together.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

        /// <summary>
        /// Settable and initialised to fieldworkorders. It feeds CompareTo, while FastInsert2
        /// always writes to the table named in its command text.
        /// </summary>
        public string TableName { get; set; } = "fieldworkorders";
        #endregion
    }
}
