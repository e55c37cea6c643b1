/*
 * Receives sync revisions for the fieldoperationfieldwork object name and hands each one to the
 * version 1 factory given to its constructor. It adds no logic of its own, so the version 1
 * parsing decides the result and what gets appended to FastUpdates.
 */
using CropRecordsPCL.Sync;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldoperationfieldwork")]
    [SRDISingleton]
    class Obj_FieldOperationFieldWork_Factory: IObj_Factory
    {
        #region Constructor
        private Obj_FieldOperationFieldWork_V1_Factory _Obj_FieldOperationFieldWork_V1_Factory;
        public Obj_FieldOperationFieldWork_Factory(Obj_FieldOperationFieldWork_V1_Factory obj_FieldOperationFieldWork_V1_Factory)
        {
            _Obj_FieldOperationFieldWork_V1_Factory = obj_FieldOperationFieldWork_V1_Factory;
        }
        #endregion

        #region ProcessRevision
        /// <summary>
        /// Forwards to the batching overload, so nothing is written to the database here; entries
        /// are only appended to FastUpdates.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _Obj_FieldOperationFieldWork_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
        #endregion
    }
}
