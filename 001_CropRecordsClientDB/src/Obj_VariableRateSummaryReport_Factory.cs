/*
 * Routes incoming sync revisions for the object name "variableratesummaryreport" to the version-1
 * report factory; the report row sets the same name as its ObjectName. Its only state is that
 * injected factory, and it only offers the batched fast-update path.
 */
using System.Collections.Generic;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("variableratesummaryreport")]
    [SRDISingleton]
    internal class Obj_VariableRateSummaryReport_Factory : IObj_Factory
    {
        private readonly Obj_VariableRateSummaryReport_V1_Factory obj_VariableRateSummaryReport_V1_Factory;

        public Obj_VariableRateSummaryReport_Factory(Obj_VariableRateSummaryReport_V1_Factory obj_VariableRateSummaryReport_V1_Factory)
        {
            this.obj_VariableRateSummaryReport_V1_Factory = obj_VariableRateSummaryReport_V1_Factory;

        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // The job of this fuctin is to create the item based on the revision.
            return obj_VariableRateSummaryReport_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
