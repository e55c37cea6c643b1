/*
 * Routes each received companypermission revision to a version-specific factory chosen by the
 * revision's ObjectVersion. Both factories are supplied through the constructor, and the caller's
 * FastUpdates list is passed through unchanged.
 */
namespace CropRecordsClientDB
{
    using CropRecordsClientDB.Models;
    using CropRecordsPCL.Models;
    using CropRecordsPCL.Sync;
    using System.Collections.Generic;
    using CropRecordsPCL;

    [Attribute_SyncObjectName_Received("companypermission")]
    [SRDISingleton]
    internal class Obj_CompanyPermissions_Factory : IObj_Factory
    {
        private Obj_CompanyPermissions_V1_Factory _Obj_CompanyPermissions_V1_Factory;
        private Obj_CompanyPermissions_V2_Factory _Obj_CompanyPermissions_V2_Factory;

        public Obj_CompanyPermissions_Factory(Obj_CompanyPermissions_V1_Factory obj_CompanyPermissions_V1_Factory, Obj_CompanyPermissions_V2_Factory obj_CompanyPermissions_V2_Factory)
        {
            this._Obj_CompanyPermissions_V1_Factory = obj_CompanyPermissions_V1_Factory;
            this._Obj_CompanyPermissions_V2_Factory = obj_CompanyPermissions_V2_Factory; 
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision,  ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only version 1 goes to the V1 factory. Every other value, including 0 or numbers
            // above 2, is handed to the V2 factory.
            if (revision.ObjectVersion == 1)
            {
                return _Obj_CompanyPermissions_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates); 
            }
            else
            {
                return _Obj_CompanyPermissions_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }
}
