/*
 * Receives synced revisions for the object name "pricelistpermission" and passes each, with the
 * caller's fast-update list, to the version-1 handler, which parses the JSON and appends the row
 * and its revision to that list.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("pricelistpermission")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_PriceListPermision_Factory : IObj_Factory
    {
        Obj_PriceListPermission_V1_Factory obj_PriceListPermission_V1_Factory;

        public Obj_PriceListPermision_Factory(Obj_PriceListPermission_V1_Factory obj_PriceListPermission_V1_Factory)
        {
            this.obj_PriceListPermission_V1_Factory = obj_PriceListPermission_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // There is no version check, so every revision is parsed as version 1 whatever its
            // ObjectVersion.
            return obj_PriceListPermission_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
