/*
 * Handles received "variableratesummaryreport" sync revisions by creating a new
 * Obj_VariableRateSummaryReport_V1_Factory on every call. The revision, device user and
 * FastUpdates are forwarded to it by reference.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("variableratesummaryreport")]
    class Obj_VariableRateSummaryReport_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return new Obj_VariableRateSummaryReport_V1_Factory().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
