/*
 * Handles received fieldworkorderblend revisions by passing each one, with the fast-update list,
 * to the version 1 factory supplied through the constructor.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;
using CropRecordsPCL;


namespace CropRecordsClientDB
{

    [Attribute_SyncObjectName_Received("fieldworkorderblend")]
    [SRDISingleton]
    class Obj_FieldWorkOrderBlend_Factory : IObj_Factory
    {
        private Obj_FieldWorkOrderBlend_V1_Factory aem;

        public Obj_FieldWorkOrderBlend_Factory(Obj_FieldWorkOrderBlend_V1_Factory obj_FieldWorkOrderBlend_V1_Factory) 
        {
            aem = obj_FieldWorkOrderBlend_V1_Factory;
        }

        /// <summary>
        /// Only the fast-update path is used here, so the row is appended to FastUpdates rather
        /// than written directly.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return aem.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
