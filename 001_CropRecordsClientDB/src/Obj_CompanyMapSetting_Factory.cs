/*
 * Receives synced companymapsetting revisions and passes each one to the V1 factory's FastUpdates
 * overload, whatever the revision's version. The row and its revision are appended to the caller's
 * list rather than written to the database here.
 */
namespace CropRecordsClientDB
{
    using CropRecordsPCL;
    using CropRecordsPCL.Models;
    using CropRecordsPCL.Sync;
    using System.Collections.Generic;

    [Attribute_SyncObjectName_Received("companymapsetting")]
    [SRDISingleton]
    internal class Obj_CompanyMapSetting_Factory : IObj_Factory
    {
        private Obj_CompanyMapSetting_V1_Factory _Obj_CompanyMapSetting_V1_Factory;
        public Obj_CompanyMapSetting_Factory(Obj_CompanyMapSetting_V1_Factory obj_CompanyMapSetting_V1_Factory)
        {
            _Obj_CompanyMapSetting_V1_Factory = obj_CompanyMapSetting_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision,  ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _Obj_CompanyMapSetting_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
