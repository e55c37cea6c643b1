/*
 * Receives field-owner revisions and hands each one to the list-building overload of the version 1
 * factory. The caller's list is passed by reference, so the queued rows and revisions end up in
 * it.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldowner")]
    [SRDISingleton]
    internal class Obj_FieldOwner_Factory : IObj_Factory
    {
        private Obj_FieldOwner_V1_Factory _fieldOwner_V1_Factory;
        public Obj_FieldOwner_Factory(Obj_FieldOwner_V1_Factory obj_FieldOwner_V1_Factory)
        {
            _fieldOwner_V1_Factory = obj_FieldOwner_V1_Factory;
        }



        /// <summary>
        /// No version check is made here; every revision takes the version 1 path.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _fieldOwner_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
