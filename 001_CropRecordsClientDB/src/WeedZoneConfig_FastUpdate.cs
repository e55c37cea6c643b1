/*
 * Sync helpers for the weed-to-zone-config link table. WeedZoneConfig_FastUpdate holds one row's
 * values and writes them with INSERT OR REPLACE through a shared command wrapper, so many rows can
 * reuse one prepared command. WeedZoneConfig_Sync works the other way: it loads a stored row by a
 * revision's RowID and packs it into the version-1 sync object. When the row or the revision is
 * deleted, that sync object carries only the ID.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using NLog;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class WeedZoneConfig_FastUpdate :  IBaseRow_FastUpdate
    {
        /// <summary>
        /// The row's key, taken from WeedZoneConfigID.
        /// </summary>
        public Guid UniqueRowID => WeedZoneConfigID;

        /// <summary>
        /// With ReuseCommand false, any previous Cmd1 is disposed and replaced by a new command
        /// holding this SQL and five parameters. With true, the existing Cmd1 is used as is, so it
        /// must come from an earlier call of this same class. Values are set by position, and other
        /// row types add their parameters in a different order.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException for any other ICommandWrapper implementation.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand command = commandWrapperSQLite.Cmd1;

            if (!ReuseCommand)
            {
                if (commandWrapperSQLite.Cmd1 == null) { commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand(); }
                else { commandWrapperSQLite.Cmd1.Dispose(); commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand(); }
                command = commandWrapperSQLite.Cmd1;
                command.Parameters.Clear();

                string sql = "INSERT OR REPLACE INTO weedzoneconfigs (weedzoneconfigid,zoneconfigid,weedid,obsolete,deleted) " +
                    "VALUES (@weedzoneconfigid,@zoneconfigid,@weedid,@obsolete,@deleted);";
                command.CommandText = sql;


                var p_weedzoneconfigid = command.CreateParameter();
                var p_zoneconfigid = command.CreateParameter();
                var p_weedid = command.CreateParameter();
                var p_obsolete = command.CreateParameter();
                var p_deleted = command.CreateParameter();

                p_weedzoneconfigid.ParameterName = "@weedzoneconfigid";
                p_zoneconfigid.ParameterName = "@zoneconfigid";
                p_weedid.ParameterName = "@weedid";
                p_obsolete.ParameterName = "@obsolete";
                p_deleted.ParameterName = "@deleted";


                command.Parameters.Add(p_weedzoneconfigid);
                command.Parameters.Add(p_zoneconfigid);
                command.Parameters.Add(p_weedid);
                command.Parameters.Add(p_obsolete);
                command.Parameters.Add(p_deleted);
            }

            // Indexes 0 to 4 follow the order the parameters were added: id, zone config, weed,
            // obsolete, deleted.
            command.Parameters[0].Value = WeedZoneConfigID;
            command.Parameters[1].Value = ZoneConfigID;
            command.Parameters[2].Value = WeedID;
            long obsolete = Obsolete ? 1 : 0;
            command.Parameters[3].Value = obsolete;
            long deleted = Deleted ? 1 : 0;
            command.Parameters[4].Value = deleted;

            // INSERT OR REPLACE, so a row that clashes with a stored one on a unique or primary
            // key replaces it rather than failing.
            command.ExecuteNonQuery();
        }
        public string TableName { get; set; } = "weedzoneconfigs";

        /// <summary>
        /// Compares only TableName through StringLogicalComparer, so rows of one table compare
        /// equal to each other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {

            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
        /// <summary>
        /// Defaults give an empty-ID row that is neither obsolete nor deleted.
        /// </summary>
        public Guid WeedZoneConfigID = Guid.Empty;
        public Guid WeedID = Guid.Empty;
        public Guid ZoneConfigID = Guid.Empty;
        public bool Obsolete = false;
        public bool Deleted = false;

        public WeedZoneConfig_FastUpdate() { }
    }




    [Attribute_SyncObjectName_Revision("weedzoneconfigs")]
    public class WeedZoneConfig_Sync : IObj_Sync
    {
        /// <summary>
        /// ObjectName matches the name used in revisions; version 1 is the only shape built here.
        /// </summary>
        public WeedZoneConfig_Sync()
        {
            ObjectName = "weedzoneconfig";
            ObjectNamePlural = "weedzoneconfigs";
            LatestVersion = 1;
        }


        /// <summary>
        /// The constructor loads the row, and a missing row leaves the loaded object with
        /// Guid.Empty. The ID is then restored from RowID so the sync object stays tied to the
        /// revision's row.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            //This is virtually identical to every other version of its kind, and could be made into one, but that's a time consuming job we can do later.
            WeedZoneConfig weedzoneconfig = new WeedZoneConfig(revision.DBInfo, revision.RowID); //not always actually a WeedZoneConfig object - could be deleted
            weedzoneconfig.WeedZoneConfigID = revision.RowID;
            return ToSyncObject(weedzoneconfig, revision);
        }


        /// <summary>
        /// Copies weed, zone config and obsolete only when neither the stored row nor the revision
        /// is deleted. Any exception is swallowed and null is returned.
        /// </summary>
        public object ToSyncObject(WeedZoneConfig weedzoneconfig, Revision revision)
        {
            object obj = null;
            try
            {
                CropRecordsPCL.Sync.Obj_WeedZoneConfig_V1 weedzoneconfig_v1 = new CropRecordsPCL.Sync.Obj_WeedZoneConfig_V1();
                weedzoneconfig_v1.WeedZoneConfigID = weedzoneconfig.WeedZoneConfigID;

                //Only add the rest of the weedzoneconfig data if we don't need to delete the whole thing
                if (!weedzoneconfig.Deleted && !revision.Deleted)
                {
                    weedzoneconfig_v1.WeedID = weedzoneconfig.WeedID;
                    weedzoneconfig_v1.ZoneConfigID = weedzoneconfig.ZoneConfigID;
                    weedzoneconfig_v1.Obsolete = weedzoneconfig.Obsolete;
                }

                obj = weedzoneconfig_v1;
            }
            catch
            {

            }
            return obj;
        }
    }
}
