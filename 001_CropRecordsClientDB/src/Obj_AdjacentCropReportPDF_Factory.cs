/*
 * Receives sync revisions for the object name adjacentcropreportpdf and forwards each one, with
 * the shared FastUpdates list, to the injected V1 factory, returning that factory's result
 * unchanged.
 */
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("adjacentcropreportpdf")]
    [SRDISingleton]
    internal class Obj_AdjacentCropReportPDF_Factory : IObj_Factory
    {
        private Obj_AdjacentCropReportPDF_V1_Factory _obj_AdjacentCropReportPDF_V1_Factory;

        public Obj_AdjacentCropReportPDF_Factory( Obj_AdjacentCropReportPDF_V1_Factory obj_AdjacentCropReportPDF_V1_Factory)
        {
            _obj_AdjacentCropReportPDF_V1_Factory = obj_AdjacentCropReportPDF_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only the batched overload is used, so no database write happens in this call.
            return _obj_AdjacentCropReportPDF_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
