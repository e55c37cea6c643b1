/*
 * Entry point for received mapping-data revisions. It keeps the injected
 * Obj_FieldOperationMappingData_V1_Factory and passes each revision, device user and shared
 * FastUpdates list straight to it, returning its result unchanged.
 */
using CropRecordsClientDB.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;


namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldoperationmappingdata")]
    [SRDISingleton]
    class Obj_FieldOperationMappingData_Factory : IObj_Factory
    {
        private readonly Obj_FieldOperationMappingData_V1_Factory _obj_FieldOperationMappingData_V1_Factory;

        public Obj_FieldOperationMappingData_Factory(Obj_FieldOperationMappingData_V1_Factory obj_FieldOperationMappingData_V1_Factory)
        {
            _obj_FieldOperationMappingData_V1_Factory = obj_FieldOperationMappingData_V1_Factory;
        }

        /// <summary>
        /// The list is passed by ref, so entries the V1 factory adds are visible to the caller
        /// after the call returns.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_FieldOperationMappingData_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
