/*
 * Receives incoming air cart revisions and hands each to the version 1 factory's batched overload,
 * which queues rows instead of writing them.
 */
using System.Collections.Generic;

using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("aircart")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_AirCarts_Factory : IObj_Factory
    {
        Obj_AirCarts_V1_Factory aau;
        public Obj_AirCarts_Factory(Obj_AirCarts_V1_Factory obj_AirCarts_V1_Factory)
        {
            this.aau = obj_AirCarts_V1_Factory;
        }


        /// <summary>
        /// The FastUpdates list is passed on by reference for the V1 factory to extend.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return aau.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }


    }
}
