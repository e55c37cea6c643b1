/*
 * Handles weed stages for batch writes, reordering and sync. WeedStage_FastUpdate binds one
 * weedstages row to a shared, reusable INSERT OR REPLACE command. WeedStage_DB gives the CREATE
 * TABLE statement. WeedStage_Manager moves a stage one place up or down by swapping sortorder
 * values with its neighbour in the list from WeedManager.WeedStages and saving both stages.
 * WeedStage_Sync turns a revision into an Obj_WeedStage_V1 by building a WeedStage from the
 * revision's row ID.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using NLog;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Flat copy of a weedstages row for batch writes. It is filled by the caller and written with
    /// FastInsert2, with no read beforehand.
    /// </summary>
    public class WeedStage_FastUpdate : IBaseRow_FastUpdate
    {
        public bool Obsolete = false;
        public bool Deleted = false;
        public Guid UniqueRowID => WeedStageID;
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cs = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = cs.Cmd1;
            // With ReuseCommand true, Cmd1 must already carry this weedstages statement and its
            // six parameters from an earlier call, because only the values are bound below.
            if (!ReuseCommand)
            {
                // Initialize the INSERT statement with basic parameters (no subqueries)
                if (cs.Cmd1 == null)
                {
                    cs.Cmd1 = cs.Connection.CreateCommand();
                }
                else
                {
                    cs.Cmd1.Dispose();
                    cs.Cmd1 = cs.Connection.CreateCommand();
                }

                cmd = cs.Cmd1;
                cmd.Parameters.Clear();
                // OR REPLACE overwrites any existing row with the same weedstageid, so the same
                // call handles new and changed stages.
                string insertQuery = "INSERT OR REPLACE INTO weedstages (weedstageid,stage,weedid,deleted,obsolete,sortorder) VALUES (@weedstageid,@stage,@weedid,@deleted,@obsolete,@sortorder);";
                cmd.CommandText = insertQuery;

                // Now add parameters once, not per-row
                var param1 = cmd.CreateParameter();
                var param2 = cmd.CreateParameter();
                var param3 = cmd.CreateParameter();
                var param4 = cmd.CreateParameter();
                var param5 = cmd.CreateParameter();
                var param6 = cmd.CreateParameter();
                param1.ParameterName = "@weedstageid";
                param2.ParameterName = "@stage";
                param3.ParameterName = "@weedid";
                param4.ParameterName = "@deleted";
                param5.ParameterName = "@obsolete";
                param6.ParameterName = "@sortorder";
                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);
                cmd.Parameters.Add(param5);
                cmd.Parameters.Add(param6);
            }

            // Update the parameters with values from the current row
            cmd.Parameters[0].Value = this.WeedStageID;
            cmd.Parameters[1].Value = this.Stage;
            cmd.Parameters[2].Value = this.WeedID;

            // Convert booleans to integers
            long l1 = this.Deleted ? 1 : 0;
            cmd.Parameters[3].Value = l1;

            long l2 = this.Obsolete ? 1 : 0;
            cmd.Parameters[4].Value = l2;

            cmd.Parameters[5].Value = this.SortOrder;

            // Execute the insert command
            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Orders by table name only, so all weedstages entries compare equal to one another.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
        public string TableName { get; set; } = "weedstages";
        public Guid WeedStageID = Guid.Empty;
        public Guid WeedID = Guid.Empty;
        public string Stage = "";
        /// <summary>
        /// Defaults to the current UTC tick count, so a stage created later starts with a larger
        /// value than one created earlier.
        /// </summary>
        public long SortOrder = DateTime.UtcNow.Ticks;
    }
    public class WeedStage_EventArgs : CR_EventArgs
    {
        public Guid WeedStageID = Guid.Empty;
    }
    public static class WeedStage_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Only added to the caller's list, not executed. The table has no foreign key to
            // weeds, so stage rows are not removed when a weed changes.
            ChangesToMake.Add("CREATE TABLE weedstages(weedstageid GUID NOT NULL,weedid GUID NOT NULL,sortorder INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,stage Text COLLATE NOCASE,CONSTRAINT weedstages_pkey PRIMARY KEY (weedstageid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    [CropRecordsPCL.SRDISingleton]
    public class WeedStage_Manager
    {
        /// <summary>
        /// Finds the stage by ID in its weed's stage list, ordered by sortorder, and swaps sort
        /// orders with the stage just before it, saving both. Example: A=100 and B=200; moving B up
        /// gives B=100 and A=200. With a tie at 150, B gets 150 and A gets 151. Returns false when
        /// the stage is first or is not in the list.
        /// </summary>
        public bool MoveUp(WeedStage weedStage)
        {
            bool ret = false;

            List<WeedStage> Ilist = WeedManager.WeedStages(weedStage.Weed);
            WeedStage? ws2 = null;
            foreach (var ws in Ilist)
            {
                if (ws.WeedStageID == weedStage.WeedStageID)
                {
                    if (ws2 == null)
                    {
                        break;
                    }
                    long t1 = ws2.SortOrder;
                    long t2 = weedStage.SortOrder;
                    if (t1 == t2)
                        t2++;
                    weedStage.SortOrder = t1;
                    ws2.SortOrder = t2;
                    weedStage.Save();
                    ws2.Save();
                    ret = true;
                    break;
                }
                ws2 = ws;
            }
            return ret;
        }
        /// <summary>
        /// Swaps sort orders with the stage just after the given one and saves both. Example: A=100
        /// and B=200; moving A down gives B=100 and A=200. With a tie at 150, B gets 150 and A gets
        /// 151. Returns false when the stage is last or not found.
        /// </summary>
        public bool MoveDown(WeedStage weedStage)
        {
            bool ret = false;
            List<WeedStage> Ilist = WeedManager.WeedStages(weedStage.Weed);
            bool MoveOn = false;
            foreach (var ws in Ilist)
            {
                if (MoveOn)
                {

                    long t1 = ws.SortOrder;
                    long t2 = weedStage.SortOrder;
                    if (t1 == t2)
                        t1++;
                    ws.SortOrder = t2;
                    weedStage.SortOrder = t1;
                    ws.Save();
                    weedStage.Save();
                    ret = true;
                    break;
                }
                if (ws.WeedStageID == weedStage.WeedStageID)
                {
                    MoveOn = true;

                }
            }
                return ret;
        }
    }
    [Attribute_SyncObjectName_Revision("weedstages")]
    public class WeedStage_Sync : IObj_Sync
    {
        public WeedStage_Sync()
        {
            ObjectName = "weedstage";
            ObjectNamePlural = "weedstages";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            // The ID is set again after construction so the sync object carries the revision's row
            // ID even if the object's own ID was emptied during construction.
            WeedStage weedStage = new WeedStage(revision.DBInfo, revision.RowID);
            weedStage.WeedStageID = revision.RowID;
            return ToSyncObject(weedStage, revision);
        }
        /// <summary>
        /// Fills only WeedStageID when either the stage or the revision is marked deleted; the
        /// other fields then keep the defaults of Obj_WeedStage_V1. SortOrder is sent as text.
        /// </summary>
        public object ToSyncObject(WeedStage weedstage, Revision revision)
        {
            object ret = null;
            try
            {
                Obj_WeedStage_V1 s1 = new Obj_WeedStage_V1();
                s1.WeedStageID = weedstage.WeedStageID;
                if (!weedstage.Deleted && !revision.Deleted)
                {
                    s1.WeedID = weedstage.WeedID;
                    s1.Stage = weedstage.Stage;
                    s1.Obsolete = weedstage.Obsolete;
                    s1.SortOrder = weedstage.SortOrder.ToString();
                }
                ret = s1;
            }
            catch { }
            return ret;
        }
    }
}
