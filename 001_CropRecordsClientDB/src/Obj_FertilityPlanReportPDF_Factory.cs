/*
 * Receives objects named fertilityplanreportpdf and forwards each revision, with the same
 * FastUpdates list, to the batched overload of the injected Obj_FertilityPlanReportPDF_V1_Factory,
 * returning its result unchanged; the direct-save overload of that factory is not called from
 * here.
 */
using System.Collections.Generic;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fertilityplanreportpdf")]
    [SRDISingleton]
    internal class Obj_FertilityPlanReportPDF_Factory : IObj_Factory
    {
        private Obj_FertilityPlanReportPDF_V1_Factory _obj_FertilityPlanReportPDF_V1_Factory;

        public Obj_FertilityPlanReportPDF_Factory(Obj_FertilityPlanReportPDF_V1_Factory obj_FertilityPlanReportPDF_V1_Factory)
        {
            _obj_FertilityPlanReportPDF_V1_Factory = obj_FertilityPlanReportPDF_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_FertilityPlanReportPDF_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
