/*
 * Holds the cropvarieties table schema and the code that moves crop varieties through sync
 * revisions. CropVariety_DB adds SQL statements to a list the caller supplies instead of running
 * them. CropVariety_Sync turns a loaded CropVariety into a version-1 sync object for outgoing
 * revisions. Incoming revisions reach Obj_CropVariety_Factory, which hands them to the V1 factory.
 * That factory either writes the variety row and the revision at once on a connection or queues
 * both as fast-update rows.
 */
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class CropVariety_EventArgs : CR_EventArgs
    {
        public Guid CropID = Guid.Empty;
        public Guid CropVarietyID = Guid.Empty;
    }

    /// <summary>
    /// Adds SQL statements to the caller's list instead of executing them, so the caller controls
    /// when and how they run.
    /// </summary>
    public static class CropVariety_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // COLLATE NOCASE makes comparisons on the variety name ignore ASCII letter case;
            // obsolete and deleted default to 0.
            ChangesToMake.Add("CREATE TABLE cropvarieties(cropvarietyid GUID NOT NULL,deleted INTEGER DEFAULT 0,cropid GUID NOT NULL,obsolete INTEGER DEFAULT 0,cropvariety TEXT COLLATE NOCASE,CONSTRAINT cropvarieties_pkey PRIMARY KEY (cropvarietyid));");
            ChangesToMake.Add("CREATE INDEX cropvarieties_primary_key ON cropvarieties(cropvarietyid);");
            ChangesToMake.Add("CREATE INDEX cropvarieties_cropid_key ON cropvarieties(cropid);");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
            //nothing to add
        }

        /// <summary>
        /// Queues the same primary-key index that CreateTable queues. The statement has no IF NOT
        /// EXISTS, so SQLite raises an error if the index already exists.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE INDEX cropvarieties_primary_key ON cropvarieties(cropvarietyid);");
        }

        /// <summary>
        /// Queues the cropid index that CreateTable also queues, with the same existing-index rule
        /// as Update1.
        /// </summary>
        public static void Update2(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE INDEX cropvarieties_cropid_key ON cropvarieties(cropid);");
        }

    }
    
    [Attribute_SyncObjectName_Revision("cropvarieties")]
    public class CropVariety_Sync : IObj_Sync
    {
        public CropVariety_Sync()
        {
            ObjectName = "cropvariety";
            ObjectNamePlural = "cropvarieties";
            LatestVersion = 1;
        }

        /// <summary>
        /// The id is taken from the revision after loading, so the sync object carries the
        /// revision's row id whatever the load produced.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var cropvariety = new CropVariety(revision.DBInfo, revision.RowID);
            cropvariety.CropVarietyID = revision.RowID;
            return ToSyncObject(cropvariety, revision);
        }
        
        /// <summary>
        /// Always fills CropVarietyID, and fills crop, name and obsolete only when neither the
        /// variety nor the revision is deleted. A deleted variety therefore goes out as an id with
        /// default values. Any exception is swallowed and null is returned.
        /// </summary>
        public object ToSyncObject(CropVariety cropvariety, Revision revision)
        {
            object rtnObject = null;

            try
            {
                var v1 = new CropRecordsPCL.Sync.Obj_CropVariety_V1();
                v1.CropVarietyID = cropvariety.CropVarietyID;

                if ((cropvariety.Deleted == false) & (revision.Deleted == false))
                {
                    v1.CropID = cropvariety.CropID;
                    v1.CropVariety = cropvariety.Description;
                    v1.Obsolete = cropvariety.Obsolete;
                }

                rtnObject = v1;
            }
            catch
            {
                //nothing to do
            }
            
            return rtnObject;
        }
    }
    
    
    [CropRecordsPCL.SRDISingleton]
    [Attribute_SyncObjectName_Received("cropvariety")]
    class Obj_CropVariety_Factory : IObj_Factory
    {
        private Obj_CropVariety_V1_Factory _Factory;

        public Obj_CropVariety_Factory(Obj_CropVariety_V1_Factory obj_CropVariety_V1_Factory)
        {
            _Factory = obj_CropVariety_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,
            ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_CropVariety_V1_Factory
    {
        
        /// <summary>
        /// Applies a received revision right away on the given open connection. It upserts the
        /// variety row, then writes the revision row keyed by the variety id. The deleted flag
        /// comes from the revision, not from the JSON payload.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, SQLiteConnection connection)
        {
            var rtnvalue = new ProcessRevisionResult();
            
            var v1 = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CropVariety_V1>(revision.ObjectData);
            
            var cropVariety_fastupdate = new CropVariety_FastUpdate();
            cropVariety_fastupdate.CropVarietyID = v1.CropVarietyID;
            
            cropVariety_fastupdate.CropID = v1.CropID;
            cropVariety_fastupdate.Description = v1.CropVariety;
            cropVariety_fastupdate.Obsolete = v1.Obsolete;
            cropVariety_fastupdate.Deleted = revision.Deleted;
            
            cropVariety_fastupdate.FastInsert(connection);
            
            var revision_updatefast = revision.ToDatabaseRevisionFast(v1.CropVarietyID, cropVariety_fastupdate.TableName);
            revision_updatefast.FastInsert(connection);
            
            return rtnvalue;
        }

        /// <summary>
        /// Builds the same two rows as the connection overload but only appends them to
        /// FastUpdates, variety row first and revision row second, for the caller to write later.
        /// Nothing touches the database here.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var rtnvalue = new ProcessRevisionResult();
            
            var v1 = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CropVariety_V1>(revision.ObjectData);
            
            var cropVariety_fastupdate = new CropVariety_FastUpdate();
            cropVariety_fastupdate.CropVarietyID = v1.CropVarietyID;
            
            cropVariety_fastupdate.CropID = v1.CropID;
            cropVariety_fastupdate.Description = v1.CropVariety;
            cropVariety_fastupdate.Obsolete = v1.Obsolete;
            cropVariety_fastupdate.Deleted = revision.Deleted;

            var revision_updatefast = revision.ToDatabaseRevisionFast(v1.CropVarietyID, cropVariety_fastupdate.TableName);

            FastUpdates.Add(cropVariety_fastupdate);
            FastUpdates.Add(revision_updatefast);
            
            return rtnvalue;
        }
        
    }
}
