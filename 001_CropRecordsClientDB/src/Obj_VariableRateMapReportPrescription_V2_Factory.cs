using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Applies received version 2 "variableratemapreportprescription" revisions in the batched path: the row and its revision record are queued in FastUpdates, nothing is written here. A deleted revision carries only the id.
    /// </summary>
    [SRDISingleton]
    internal class Obj_VariableRateMapReportPrescription_V2_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_VariableRateMapReportPrescription_V2>(revision.ObjectData);
                var row = new VariableRateMapReportPrescription_FastUpdate();
                row.VariableRateMapReportPrescriptionID = syncObject.VariableRateMapReportPrescriptionID;
                if (!revision.Deleted)
                {
                    // The prescription data is kept in the SoilAnalysis fields, as in version 1.
                    row.SoilAnalysisVersion = syncObject.PrescriptionDataVersion;
                    row.SoilAnalysisJSON = syncObject.PrescriptionDataJSON;
                    row.VariableRateMapReportID = syncObject.VariableRateMapReportID;
                    row.VariableRatePrescriptionID = syncObject.VariableRatePrescriptionID;
                    row.SortOrder = syncObject.SortOrder;
                    row.VariableRateMapReportPrescriptionGroupID = syncObject.VariableRateMapReportPrescriptionGroupID;
                }
                row.Deleted = revision.Deleted;

                // The row is queued before its revision record.
                FastUpdates.Add(row);
                FastUpdates.Add(revision.ToDatabaseRevisionFast(syncObject.VariableRateMapReportPrescriptionID, row.TableName));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_VariableRateMapReportPrescription_V2_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}
