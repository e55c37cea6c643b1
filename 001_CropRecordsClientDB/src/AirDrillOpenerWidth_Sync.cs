/*
 * Converts opener widths between database rows and version 1 sync objects.
 * AirDrillOpenerWidth_Sync builds an outgoing Obj_AirDrillOpenerWidth_V1 from a stored revision,
 * and sends only the ID when the row or the revision is deleted. For incoming revisions,
 * Obj_AirDrillOpenerWidth_Factory passes the work to the V1 factory. The V1 factory deserializes
 * the JSON and either saves through the row class without a new revision, or queues a fast-update
 * row plus its revision record for a batch write.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using Newtonsoft.Json;
using SkiaSharp;
using System.Net.Http;
using System.Collections.Concurrent;
using System.Threading.Tasks.Dataflow;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The revision attribute carries the plural table name, while the received-side factory below
    /// is keyed by the singular object name.
    /// </summary>
    [Attribute_SyncObjectName_Revision("airdrillopenerwidths")]
    public class AirDrillOpenerWidth_Sync : IObj_Sync
    {
        public AirDrillOpenerWidth_Sync()
        {
            ObjectName = "airdrillopenerwidth";
            ObjectNamePlural = "airdrillopenerwidths";
            LatestVersion = 1;
        }

        /// <summary>
        /// Load clears the ID when no row matches, so it is set back from the revision. A revision
        /// for a missing row therefore still yields a sync object with its ID and default values.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var obj = new AirDrillOpenerWidth(revision.DBInfo, revision.RowID);
            obj.AirDrillOpenerWidthID = revision.RowID;
            return ToSyncObject(obj, revision);
        }

        /// <summary>
        /// Returns null if building the object throws.
        /// </summary>
        public Object ToSyncObject(AirDrillOpenerWidth airdrillopenerwidth, Revision revision)
        {
            object retvalue = null;
            try
            {
                var obj = new Obj_AirDrillOpenerWidth_V1();
                obj.AirDrillOpenerWidthID = airdrillopenerwidth.AirDrillOpenerWidthID;
                // For a deleted row or a deletion revision, only the ID is filled in and the other
                // fields keep their defaults.
                if ((!airdrillopenerwidth.Deleted) && (!revision.Deleted))
                {
                    obj.OpenerWidth = airdrillopenerwidth.OpenerWidth;
                    obj.OpenerWidthUnit = airdrillopenerwidth.OpenerWidthUnit;
                    obj.SortOrder = airdrillopenerwidth.SortOrder;
                    obj.Obsolete = airdrillopenerwidth.Obsolete;
                }
                retvalue = obj;
            }
            catch
            { }

            return retvalue;
        }
    }

    [Attribute_SyncObjectName_Received("airdrillopenerwidth")]
    [global::CropRecordsPCL.SRDISingleton]
     class Obj_AirDrillOpenerWidth_Factory : IObj_Factory
    {
         Obj_AirDrillOpenerWidth_V1_Factory _Obj_AirDrillOpenerWidth_V1_Factory;
        public Obj_AirDrillOpenerWidth_Factory(Obj_AirDrillOpenerWidth_V1_Factory obj_AirDrillOpenerWidth_V1_Factory)
        {
            _Obj_AirDrillOpenerWidth_V1_Factory = obj_AirDrillOpenerWidth_V1_Factory;
        }
        /// <summary>
        /// Delegates to the V1 factory's overload that queues fast updates.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return _Obj_AirDrillOpenerWidth_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [global::CropRecordsPCL.SRDISingleton]
     class Obj_AirDrillOpenerWidth_V1_Factory
    {
        /// <summary>
        /// Loads the existing row if there is one, overwrites every field from the message, and
        /// takes Deleted from the revision rather than the JSON. Save(dbrev) then updates or
        /// inserts without calling NewRevision. The ID is assigned again after construction because
        /// a failed load leaves it empty, which would make the save insert under a new GUID.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var ReturnValue = new ProcessRevisionResult();

            var obj = JsonConvert.DeserializeObject<Obj_AirDrillOpenerWidth_V1>(revision.ObjectData);
            var airdrillopenerwidth = new AirDrillOpenerWidth(revision.DBInfo, obj.AirDrillOpenerWidthID);

            airdrillopenerwidth.AirDrillOpenerWidthID = obj.AirDrillOpenerWidthID;
            airdrillopenerwidth.OpenerWidth = obj.OpenerWidth;
            airdrillopenerwidth.OpenerWidthUnit = obj.OpenerWidthUnit;
            airdrillopenerwidth.SortOrder = obj.SortOrder;
            airdrillopenerwidth.Obsolete = obj.Obsolete;
            airdrillopenerwidth.Deleted = revision.Deleted;

            var dbrev = revision.ToDatabaseRevision(obj.AirDrillOpenerWidthID, airdrillopenerwidth);

            airdrillopenerwidth.Save(dbrev);

            return ReturnValue;
        }

        /// <summary>
        /// Writes nothing itself. The row and its revision record are appended to FastUpdates, row
        /// first, for the caller to write later. Deleted comes from the revision, so a deletion is
        /// written as a row with deleted = 1.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            var ReturnValue = new ProcessRevisionResult();

            var obj = JsonConvert.DeserializeObject<Obj_AirDrillOpenerWidth_V1>(revision.ObjectData);
            var airdrillopenerwidth = new AirDrillOpenerWidth_FastUpdate();

            airdrillopenerwidth.AirDrillOpenerWidthID = obj.AirDrillOpenerWidthID;
            airdrillopenerwidth.OpenerWidth = obj.OpenerWidth;
            airdrillopenerwidth.OpenerWidthUnit = obj.OpenerWidthUnit;
            airdrillopenerwidth.SortOrder = obj.SortOrder;
            airdrillopenerwidth.Obsolete = obj.Obsolete;
            airdrillopenerwidth.Deleted = revision.Deleted;

            var dbrev = revision.ToDatabaseRevisionFast(obj.AirDrillOpenerWidthID, airdrillopenerwidth.TableName);

            FastUpdates.Add(airdrillopenerwidth);
            FastUpdates.Add(dbrev);


            return ReturnValue;
        }

    }
}
