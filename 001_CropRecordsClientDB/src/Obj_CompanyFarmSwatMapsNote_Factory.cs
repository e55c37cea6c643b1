/*
 * Entry point for received companyfarmswatmapsnote revisions. ProcessRevision hands each revision,
 * with the caller's FastUpdates list, to the V1 factory that was injected through the constructor.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    [Attribute_SyncObjectName_Received("companyfarmswatmapsnote")]
    class Obj_CompanyFarmSwatMapsNote_Factory : IObj_Factory
    {
        Obj_CompanyFarmSwatMapsNote_V1_Factory xv = null;
        public Obj_CompanyFarmSwatMapsNote_Factory(Obj_CompanyFarmSwatMapsNote_V1_Factory obj_CompanyFarmSwatMapsNote_V1_Factory)
            : base()
        {
            xv = obj_CompanyFarmSwatMapsNote_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Always delegates to the V1 factory's fast-update overload, whatever the revision
            // contains.
            return xv.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
