/*
 * Handles received "fieldsoilsamplinghistory" sync revisions by forwarding the revision, device
 * user and fast-update list to the static Obj_FieldSoilSamplingHistory_V1_Factory and returning
 * its result.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldsoilsamplinghistory")]
    internal class Obj_FieldSoilSamplingHistory_Factory_Received : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_FieldSoilSamplingHistory_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
