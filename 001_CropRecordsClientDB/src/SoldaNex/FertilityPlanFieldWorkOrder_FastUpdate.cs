/*
 * Holds one fertility plan field work order as plain fields and writes it to SQLite with INSERT OR
 * REPLACE through a shared command wrapper, for batch application of synced revisions. FastInsert2
 * either builds the command and its five parameters on the wrapper's connection, or reuses the
 * command already there and only rebinds the values by position. CompareTo orders entries by table
 * name alone.
 */
namespace SoldaNex
{
    using System;
    using System.Collections.Concurrent;
    using System.Data.SQLite;
    using CropRecordsPCL.Helper;
    using CropRecordsPCL.Models;
    using CropRecordsPCL.Sync;
using CropRecordsClientDB;

    public class FertilityPlanFieldWorkOrder_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid FertilityPlanFieldWorkOrderID = Guid.Empty;
        public Guid FieldWorkOrderID = Guid.Empty;
        public Guid FertilityPlanID = Guid.Empty;
        /// <summary>
        /// Defaults to the current UTC ticks, so an entry whose SortOrder is never assigned, as for
        /// a deleted revision, is written with its creation time.
        /// </summary>
        public long SortOrder = DateTime.UtcNow.Ticks;

        public bool Deleted;

        public string TableName { get; set; } = "fertilityplanfieldworkorders";
        public Guid UniqueRowID
        {
            get
            {
                return FertilityPlanFieldWorkOrderID;
            }
        }


        /// <summary>
        /// Reuse Command to save cpu 
        /// </summary>
        /// <param name="commandWrapper"></param>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The wrapper has to be a CommandWrapperSQLite; any other implementation makes this
            // cast throw InvalidCastException.
            CommandWrapperSQLite commandWrapper2 = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = commandWrapper2.Cmd1;

            // With ReuseCommand true, Cmd1 must already hold this class's INSERT and its five
            // parameters from an earlier call with false. Values are bound by index below, so a
            // command prepared for another table would receive these values in its own parameter
            // slots.
            if (!ReuseCommand)
            {
                if (commandWrapper2.Cmd1 == null)
                {
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                else
                {
                    // An existing command on the wrapper is disposed before it is replaced,
                    // whichever table it was prepared for.
                    commandWrapper2.Cmd1.Dispose();
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }

                cmd = commandWrapper2.Cmd1;

                cmd.Parameters.Clear();
                // INSERT OR REPLACE lets the same ID be applied again: when a unique or primary
                // key conflicts, SQLite deletes the old row and inserts this one.
                string SQL = "INSERT OR REPLACE INTO fertilityplanfieldworkorders (fertilityplanfieldworkorderid,deleted,fieldworkorderid,fertilityplanid,sortorder) VALUES (@fertilityplanfieldworkorderid,@deleted,@fieldworkorderid,@fertilityplanid,@sortorder);";

                cmd.CommandText = SQL;

                var pFertilityPlanFieldWorkOrderID = cmd.CreateParameter();
                var pDeleted = cmd.CreateParameter();
                var pFieldWorkOrderID = cmd.CreateParameter();
                var pFertilityPlanID = cmd.CreateParameter();
                var pSortOrder = cmd.CreateParameter();

                pFertilityPlanFieldWorkOrderID.ParameterName = "@fertilityplanfieldworkorderid";
                pDeleted.ParameterName = "@deleted";
                pFieldWorkOrderID.ParameterName = "@fieldworkorderid";
                pFertilityPlanID.ParameterName = "@fertilityplanid";
                pSortOrder.ParameterName = "@sortorder";
              
                // The Add order fixes the indexes used below: 0 is the ID, 1 deleted, 2 the field
                // work order, 3 the plan and 4 the sort order.
                cmd.Parameters.Add(pFertilityPlanFieldWorkOrderID);
                cmd.Parameters.Add(pDeleted);
                cmd.Parameters.Add(pFieldWorkOrderID);
                cmd.Parameters.Add(pFertilityPlanID);
                cmd.Parameters.Add(pSortOrder);
            }

            cmd.Parameters[0].Value = FertilityPlanFieldWorkOrderID;
            long deletedasint = (Deleted) ? 1 : 0;
            cmd.Parameters[1].Value = deletedasint;
            cmd.Parameters[2].Value = FieldWorkOrderID;
            cmd.Parameters[3].Value = FertilityPlanID;
            cmd.Parameters[4].Value = SortOrder;

            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Only TableName is compared, through StringLogicalComparer; row IDs and field values play
        /// no part in the ordering.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
