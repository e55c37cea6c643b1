/*
 * Handles received "variableratemapreportprescriptiongroup" sync revisions by forwarding the
 * revision, device user and FastUpdates list, by reference, to
 * Obj_VariableRateMapReportPrescriptionGroup_V1_Factory.ProcessRevision.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("variableratemapreportprescriptiongroup")]
    class Obj_VariableRateMapReportPrescriptionGroup_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_VariableRateMapReportPrescriptionGroup_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
