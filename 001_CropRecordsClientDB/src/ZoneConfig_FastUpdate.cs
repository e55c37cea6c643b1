/*
 * Write and sync helpers for the zoneconfigs table. ZoneConfig_FastUpdate holds one row's values
 * and writes them with INSERT OR REPLACE in one of two ways. FastInsert uses a fresh command on a
 * given connection, while FastInsert2 uses a command shared in a CommandWrapperSQLite, so a batch
 * can reuse one prepared command. ZoneConfig_Sync builds the version-1 sync object for a revision
 * by loading the stored row, and sends only the ID when the row or the revision is deleted.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;
using CropRecordsPCL.Sync;
using NLog;

namespace CropRecordsClientDB
{
    public class ZoneConfig_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid UniqueRowID => ZoneConfigID;

        /// <summary>
        /// Creates a new command on every call and binds parameters by name; the connection must
        /// already be open for ExecuteNonQuery to run.
        /// </summary>
        public void FastInsert(SQLiteConnection connection)
        {
            //ONLY USED BY THE LARGE SYNC FUNCTIONS

            string sql = "INSERT OR REPLACE INTO zoneconfigs (zoneconfigid,zoneconfigname,description,abbrev,obsolete,deleted) " +
                "VALUES (@zoneconfigid,@zoneconfigname,@description,@abbrev,@obsolete,@deleted);";
            SQLiteCommand command = connection.CreateCommand();
            command.CommandText = sql;

            command.Parameters.AddWithValue("@zoneconfigname", ZoneConfigName);
            command.Parameters.AddWithValue("@description", Description);
            command.Parameters.AddWithValue("@abbrev", Abbrev);
            command.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);
            long obsolete = Obsolete ? 1 : 0;
            command.Parameters.AddWithValue("@obsolete", obsolete);
            long deleted = Deleted ? 1 : 0;
            command.Parameters.AddWithValue("@deleted", deleted);

            // INSERT OR REPLACE, so a clash on a unique or primary key replaces the stored row
            // instead of failing.
            command.ExecuteNonQuery();
        }



        /// <summary>
        /// With ReuseCommand false, Cmd1 is rebuilt with this SQL and six parameters; with true,
        /// Cmd1 is reused as is and only its values are set. A reused command must therefore come
        /// from an earlier call of this class, since WeedZoneConfig_FastUpdate lays out its
        /// parameters differently.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand command = commandWrapperSQLite.Cmd1;

            if (!ReuseCommand)
            {
                if (commandWrapperSQLite.Cmd1 == null) { commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand(); }
                else { commandWrapperSQLite.Cmd1.Dispose(); commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand(); }
                command = commandWrapperSQLite.Cmd1;
                command.Parameters.Clear();

                string sql = "INSERT OR REPLACE INTO zoneconfigs (zoneconfigid,zoneconfigname,description,abbrev,obsolete,deleted) " +
                    "VALUES (@zoneconfigid,@zoneconfigname,@description,@abbrev,@obsolete,@deleted);";
                command.CommandText = sql;

                // Parameters are added as name, description, abbrev, id, obsolete, deleted, which
                // differs from the SQL column order. The SQL binds by name, and the indexes below
                // follow this added order.
                var p_zoneConfigName = command.CreateParameter();
                var p_description = command.CreateParameter();
                var p_Abbrev = command.CreateParameter();
                var p_ZoneConfigID = command.CreateParameter();
                var p_Obsolete = command.CreateParameter();
                var p_Deleted = command.CreateParameter();

                p_zoneConfigName.ParameterName = "@zoneconfigname";
                p_description.ParameterName = "@description";
                p_Abbrev.ParameterName = "@abbrev";
                p_ZoneConfigID.ParameterName = "@zoneconfigid";
                p_Obsolete.ParameterName = "@obsolete";
                p_Deleted.ParameterName = "@deleted";


                command.Parameters.Add(p_zoneConfigName);
                command.Parameters.Add(p_description);
                command.Parameters.Add(p_Abbrev);
                command.Parameters.Add(p_ZoneConfigID);
                command.Parameters.Add(p_Obsolete);
                command.Parameters.Add(p_Deleted);
            }

            // Index 3 is the ID, not index 0 as in the SQL column list.
            command.Parameters[0].Value = ZoneConfigName;
            command.Parameters[1].Value = Description;
            command.Parameters[2].Value = Abbrev;
            command.Parameters[3].Value = ZoneConfigID;
            long obsolete = Obsolete ? 1 : 0;
            command.Parameters[4].Value = obsolete;
            long deleted = Deleted ? 1 : 0;
            command.Parameters[5].Value = deleted;

            command.ExecuteNonQuery();
        }


        /// <summary>
        /// Default table name; the V1 factory also passes it when building the matching revision
        /// row.
        /// </summary>
        public string TableName { get; set; } = "zoneconfigs";

        /// <summary>
        /// Compares only table names, so all zone config rows compare equal to each other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            //Compare Table Names

            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName,baserow2.TableName);
        }



        /// <summary>
        /// Defaults: empty ID, empty strings and both flags false.
        /// </summary>
        public Guid ZoneConfigID = Guid.Empty;
        public string ZoneConfigName = "";
        public string Description = "";
        public string Abbrev = "";
        public bool Obsolete = false;
        public bool Deleted = false;

        public ZoneConfig_FastUpdate() { }

    }

    [Attribute_SyncObjectName_Revision("zoneconfigs")]
    public class ZoneConfig_Sync : IObj_Sync
    {
        /// <summary>
        /// ObjectName matches the "zoneconfig" name that Obj_ZoneConfig_Factory is tagged to
        /// receive; version 1 is the only shape built.
        /// </summary>
        public ZoneConfig_Sync()
        {
            ObjectName = "zoneconfig";
            ObjectNamePlural = "zoneconfigs";
            LatestVersion = 1;
        }


        /// <summary>
        /// A missing row leaves the loaded object cleared with Guid.Empty, so the ID is restored
        /// from RowID.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            //This is virtually identical to every other version of its kind, and could be made into one, but that's a time consuming job we can do later.
            ZoneConfig ZoneConfig = new ZoneConfig(revision.DBInfo, revision.RowID); //not always actually a ZoneConfig object - could be deleted
            ZoneConfig.ZoneConfigID = revision.RowID;
            return ToSyncObject(ZoneConfig, revision);
        }


        /// <summary>
        /// Name, description, abbreviation and obsolete are copied only when neither the stored row
        /// nor the revision is deleted. Exceptions are swallowed and null is returned.
        /// </summary>
        public object ToSyncObject(ZoneConfig ZoneConfig, Revision revision)
        {
            object obj = null;
            try
            {
                CropRecordsPCL.Sync.Obj_ZoneConfig_V1 ZoneConfig_v1 = new CropRecordsPCL.Sync.Obj_ZoneConfig_V1();
                ZoneConfig_v1.ZoneConfigID = ZoneConfig.ZoneConfigID;

                //Only add the rest of the ZoneConfig data if we don't need to delete the whole thing
                if (!ZoneConfig.Deleted && !revision.Deleted)
                {
                    ZoneConfig_v1.ZoneConfigName = ZoneConfig.ZoneConfigName;
                    ZoneConfig_v1.Description = ZoneConfig.Description;
                    ZoneConfig_v1.Abbrev = ZoneConfig.Abbrev;
                    ZoneConfig_v1.Obsolete = ZoneConfig.Obsolete;
                }

                obj = ZoneConfig_v1;
            }
            catch
            {
                
            }
            return obj;
        }


    }






}
