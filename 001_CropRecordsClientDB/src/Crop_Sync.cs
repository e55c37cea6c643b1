/*
 * Converts crops to and from sync payloads. Crop_Sync turns a local crop into a version 6 payload
 * for sending. Obj_Crop_Factory reads a received revision's ObjectVersion and hands the revision
 * to the matching version factory. Each version factory deserialises the JSON into that version's
 * object and copies its fields into a Crop_FastUpdate row. It then either writes that row and its
 * revision row straight to a connection, or queues both in a list for later writing.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Scrutor;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("crops")]
    public class Crop_Sync : IObj_Sync
    {
        public Crop_Sync()
        {
            ObjectName = "crop";
            ObjectNamePlural = "crops";
            // LatestVersion matches the Obj_Crop_V6 payload that ToSyncObject builds.
            LatestVersion = 6;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // The crop is loaded from the revision's database and row ID, and CropID is then set
            // to that same row ID before conversion.
            Crop updatedcrop = new Crop(revision.DBInfo, revision.RowID);
            updatedcrop.CropID = revision.RowID;
            var syncObj = ToSyncObject(updatedcrop, revision);
            return syncObj;
        }

        public object ToSyncObject(Crop crop, Revision revision)
        {
            object returnObj = null;
            try
            {
                //new logic in case the objedt has been deleted.
                Obj_Crop_V6 obj = new Obj_Crop_V6();
                // The ID is set before the deleted check, so even a deletion payload names its
                // crop.
                obj.CropID = crop.CropID;
                // For a deleted crop or a deleted revision only CropID is filled in, and every
                // other payload field stays at its default.
                if (!crop.Deleted && !revision.Deleted) //the crop can be deleted outside of revisions...probably shouldn't do that.
                {
                    obj.CropName = crop.CropName;
                    obj.PlantGroup = crop.PlantGroup;
                    obj.Country = crop.Country;
                    obj.PlantStands = crop.PlantStands;
                    obj.PlantStandUnit = crop.PlantStandUnit;
                    obj.CropGroup = crop.CropGroup;
                    obj.Obsolete = crop.Obsolete;
                    //V3 Start
                    obj.VRShortName = crop.VRShortName;
                    //V4 Start
                    obj.VRFertLimitGroup = crop.VRFertLimitGroup;
                    obj.VRPrescFileShortName = crop.VRPrescFileShortName;
                }
                returnObj = obj;
            }
            catch (Exception)
            {

            }            
            // Any exception while building the payload is swallowed, and null is returned in place
            // of an object.
            return returnObj;
        }
    }

    [Attribute_SyncObjectName_Received("crop")]
    [SRDISingleton]
    class Obj_Crop_Factory : IObj_Factory
    {
        /// <summary>
        /// One factory for each payload version, all supplied through the constructor.
        /// </summary>
        Obj_Crop_V1_Factory _Obj_Crop_V1_Factory;
        Obj_Crop_V2_Factory _Obj_Crop_V2_Factory;
        Obj_Crop_V3_Factory _Obj_Crop_V3_Factory;
        Obj_Crop_V4_Factory _Obj_Crop_V4_Factory;
        Obj_Crop_V5_Factory _Obj_Crop_V5_Factory;
        Obj_Crop_V6_Factory _Obj_Crop_V6_Factory;

        public Obj_Crop_Factory(Obj_Crop_V1_Factory obj_Crop_V1_Factory, Obj_Crop_V2_Factory obj_Crop_V2_Factory, Obj_Crop_V3_Factory obj_Crop_V3_Factory, Obj_Crop_V4_Factory obj_Crop_V4_Factory, Obj_Crop_V5_Factory obj_Crop_V5_Factory, Obj_Crop_V6_Factory obj_Crop_V6_Factory)
        {
            this._Obj_Crop_V1_Factory = obj_Crop_V1_Factory;
            this._Obj_Crop_V2_Factory = obj_Crop_V2_Factory;
            this._Obj_Crop_V3_Factory = obj_Crop_V3_Factory;
            this._Obj_Crop_V4_Factory = obj_Crop_V4_Factory;
            this._Obj_Crop_V5_Factory = obj_Crop_V5_Factory;
            this._Obj_Crop_V6_Factory = obj_Crop_V6_Factory;
        }

        /// <summary>
        /// Dispatches on ObjectVersion: versions 1 to 6 go to their own factory, and any other
        /// value, such as 0 or 7, goes to the version 6 factory. The caller's FastUpdates list is
        /// passed on by reference, so rows are queued into that list.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return _Obj_Crop_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 2)
            {
                return _Obj_Crop_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 3)
            {
                return _Obj_Crop_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 4)
            {
                return _Obj_Crop_V4_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 5)
            {
                return _Obj_Crop_V5_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 6)
            {
                return _Obj_Crop_V6_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return _Obj_Crop_V6_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    [SRDISingleton]
    class Obj_Crop_V1_Factory
    {
        //Slow
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, System.Data.SQLite.SQLiteConnection connection)
        {
            // Writes the crop row and then its revision row directly on the given connection, one
            // insert each, and returns a newly constructed result object.
            var processRevisionResult = new ProcessRevisionResult();
            var v1Obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_Crop_V1>(revision.ObjectData);                      
            Crop_FastUpdate crow = new Crop_FastUpdate();
            crow.CropID = v1Obj.CropID;
            crow.CropName = v1Obj.CropName;
            crow.PlantGroup = v1Obj.PlantGroup;
            crow.CropGroup = v1Obj.CropGroup;
            crow.Obsolete = v1Obj.Obsolete;
            // The deleted flag comes from the revision, not from the payload.
            crow.Deleted = revision.Deleted;
            // Version 1 carries no country, plant stand or VR fields, so those columns are written
            // as ''. Because the insert replaces the whole row, any values already stored in them
            // for this crop are overwritten.
            crow.FastInsert(connection);
            // The revision row is built from the crop's ID and the row's table name, which ties
            // the revision to the crop row just written.
            Revision_FastUpdate rrow = revision.ToDatabaseRevisionFast(v1Obj.CropID, crow.TableName);
            rrow.FastInsert(connection);
            return processRevisionResult;
        }

        //Fast
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Queues the crop row and then its revision row in FastUpdates without touching the
            // database. Writing them is left to whatever processes the list.
            var processRevisionResult = new ProcessRevisionResult();
            var v1Obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_Crop_V1>(revision.ObjectData);            
            Crop_FastUpdate crow = new Crop_FastUpdate();
            crow.CropID = v1Obj.CropID;
            crow.CropName = v1Obj.CropName;
            crow.PlantGroup = v1Obj.PlantGroup;
            crow.CropGroup = v1Obj.CropGroup;
            crow.Obsolete = v1Obj.Obsolete;
            crow.Deleted = revision.Deleted;
            Revision_FastUpdate rrow = revision.ToDatabaseRevisionFast(v1Obj.CropID, crow.TableName);
            FastUpdates.Add(crow);
            FastUpdates.Add(rrow);
            return processRevisionResult;
        }
    }

    [SRDISingleton]
    class Obj_Crop_V2_Factory
    {
        //Slow
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, System.Data.SQLite.SQLiteConnection connection)
        {
            var processRevisionResult = new ProcessRevisionResult();
            var v2Obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_Crop_V2>(revision.ObjectData);
            Crop_FastUpdate crow = new Crop_FastUpdate();
            crow.CropID = v2Obj.CropID;
            crow.CropName = v2Obj.CropName;
            crow.PlantGroup = v2Obj.PlantGroup;
            crow.CropGroup = v2Obj.CropGroup;
            crow.Obsolete = v2Obj.Obsolete;
            crow.Deleted = revision.Deleted;
            // Version 2 adds Country, but the plant stand, plant stand unit and VR columns are
            // still written as ''.
            crow.Country = v2Obj.Country;
            crow.FastInsert(connection);
            Revision_FastUpdate rrow = revision.ToDatabaseRevisionFast(v2Obj.CropID, crow.TableName);
            rrow.FastInsert(connection);
            return processRevisionResult;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var processRevisionResult = new ProcessRevisionResult();
            var v2Obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_Crop_V2>(revision.ObjectData);
            Crop_FastUpdate crow = new Crop_FastUpdate();
            crow.CropID = v2Obj.CropID;
            crow.CropName = v2Obj.CropName;
            crow.PlantGroup = v2Obj.PlantGroup;
            crow.CropGroup = v2Obj.CropGroup;
            crow.Obsolete = v2Obj.Obsolete;
            crow.Deleted = revision.Deleted;
            crow.Country = v2Obj.Country;
            Revision_FastUpdate rrow = revision.ToDatabaseRevisionFast(v2Obj.CropID, crow.TableName);
            FastUpdates.Add(crow);
            FastUpdates.Add(rrow);
            return processRevisionResult;
        }
    }

    [SRDISingleton]
    class Obj_Crop_V3_Factory
    {
        //Slow
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, System.Data.SQLite.SQLiteConnection connection)
        {
            var processRevisionResult = new ProcessRevisionResult();
            var v3Obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_Crop_V3>(revision.ObjectData);
            Crop_FastUpdate crow = new Crop_FastUpdate();
            crow.CropID = v3Obj.CropID;
            crow.CropName = v3Obj.CropName;
            crow.PlantGroup = v3Obj.PlantGroup;
            crow.CropGroup = v3Obj.CropGroup;
            crow.Obsolete = v3Obj.Obsolete;
            crow.Deleted = revision.Deleted;
            crow.Country = v3Obj.Country;
            // Version 3 adds PlantStands, while PlantStandUnit and the VR columns are still
            // written as ''.
            crow.PlantStands = v3Obj.PlantStands;
            crow.FastInsert(connection);
            Revision_FastUpdate rrow = revision.ToDatabaseRevisionFast(v3Obj.CropID, crow.TableName);
            rrow.FastInsert(connection);
            return processRevisionResult;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Same mapping as the direct-write overload above, but both rows go into FastUpdates,
            // with the crop row first.
            var processRevisionResult = new ProcessRevisionResult();
            var v3Obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_Crop_V3>(revision.ObjectData);
            Crop_FastUpdate crow = new Crop_FastUpdate();
            crow.CropID = v3Obj.CropID;
            crow.CropName = v3Obj.CropName;
            crow.PlantGroup = v3Obj.PlantGroup;
            crow.CropGroup = v3Obj.CropGroup;
            crow.Obsolete = v3Obj.Obsolete;
            crow.Deleted = revision.Deleted;
            crow.Country = v3Obj.Country;
            crow.PlantStands = v3Obj.PlantStands;
            Revision_FastUpdate rrow = revision.ToDatabaseRevisionFast(v3Obj.CropID, crow.TableName);
            FastUpdates.Add(crow);
            FastUpdates.Add(rrow);
            return processRevisionResult;
        }
    }
}
