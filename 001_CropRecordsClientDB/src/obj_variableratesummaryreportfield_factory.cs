/*
 * Handles received variable rate summary report field revisions by passing each one to the
 * injected version 1 factory and returning that factory's result. The attribute ties the class to
 * the received object name, and the FastUpdates list is forwarded by reference so the version 1
 * factory can add rows to it.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("variableratesummaryreportfield")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_VariableRateSummaryReportField_Factory : IObj_Factory
    {
        private Obj_VariableRateSummaryReportField_V1_Factory _api;
        public Obj_VariableRateSummaryReportField_Factory(Obj_VariableRateSummaryReportField_V1_Factory obj_VariableRateSummaryReportField_V1_Factory)
        {
            this._api = obj_VariableRateSummaryReportField_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _api.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
