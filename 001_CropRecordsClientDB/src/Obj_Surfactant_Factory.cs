/*
 * Handles received surfactant revisions by passing them unchanged to the version-1 factory's
 * overload that queues fast updates.
 */
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    [Attribute_SyncObjectName_Received("surfactant")]
    internal class Obj_Surfactant_Factory : IObj_Factory
    {
        Obj_Surfactant_V1_Factory obj_Surfactant_V1_Factory;

        /// <summary>
        /// The version-1 factory is supplied through the constructor rather than created here.
        /// </summary>
        public Obj_Surfactant_Factory(Obj_Surfactant_V1_Factory obj_Surfactant_V1_Factory)
        {
            this.obj_Surfactant_V1_Factory = obj_Surfactant_V1_Factory;
        }

        /// <summary>
        /// Every revision goes to the version-1 path; the revision's version is not checked here.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_Surfactant_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
