/*
 * Handles received revisions named companyfarmresponsibilitynote by passing each straight to the
 * version-1 factory's batched path, which appends rows to FastUpdates instead of writing them.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsClientDB;
using System.Collections.Generic;
using CropRecordsPCL;
using System.Runtime;
using SkiaSharp;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("companyfarmresponsibilitynote")]
    [SRDISingleton]
    class Obj_CompanyFarmResponsibilityNote_Factory : IObj_Factory
    {
        Obj_CompanyFarmResponsibilityNote_V1_Factory xn;

        /// <summary>
        /// The version-1 factory arrives through the constructor.
        /// </summary>
        public Obj_CompanyFarmResponsibilityNote_Factory(Obj_CompanyFarmResponsibilityNote_V1_Factory obj_CompanyFarmResponsibilityNote_V1_Factory)
        {
            this.xn = obj_CompanyFarmResponsibilityNote_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return xn.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
