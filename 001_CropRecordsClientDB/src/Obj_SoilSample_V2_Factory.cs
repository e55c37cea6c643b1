/*
 * Turns the JSON payload of one version 2 soil sample revision into a SoilSample_FastUpdate row.
 * It appends that row and a matching revision record to a list the caller owns, and reports the
 * outcome in a ProcessRevisionResult. The method only appends to the list; writing the queued
 * entries is left to whoever holds FastUpdates.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Applies received version 2 "soilsample" revisions in the batched path: the row and its revision record are queued in FastUpdates, nothing is written here. A deleted revision carries only the id.
    /// </summary>
    [SRDISingleton]
    internal class Obj_SoilSample_V2_Factory
    {
        /// <summary>
        /// Success is true only after both entries are appended. Any exception from deserializing,
        /// copying or building the revision record is caught, so a failure comes back as Success
        /// false with the full exception text rather than being thrown.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_SoilSample_V2>(revision.ObjectData);
                var row = new SoilSample_FastUpdate();
                row.SoilSampleID = syncObject.SoilSampleID;
                // For a deletion, none of the fields below are copied, so they keep whatever
                // defaults SoilSample_FastUpdate gives them.
                if (!revision.Deleted)
                {
                    row.FieldOperationID = syncObject.FieldOperationID;
                    row.CompanyID = syncObject.CompanyID;
                    row.FarmID = syncObject.FarmID;
                    row.FieldID = syncObject.FieldID;
                    row.CropPlantingID = syncObject.CropPlantingID;
                    row.SoilTestSampleNameID = syncObject.SoilTestSampleNameID;
                    row.SampleName = syncObject.SampleName;
                    row.Depth = syncObject.Depth;
                    row.Notes = syncObject.Notes;
                    row.Lab = syncObject.Lab;
                    row.SoilTestID = syncObject.SoilTestID;
                    row.Package = syncObject.Package;
                    row.InvoicePackage = syncObject.InvoicePackage;
                    row.Priority = syncObject.Priority;
                    row.SampledDateTicks = syncObject.SampledDateTicks;
                    row.ReceivedByLabTicks = syncObject.ReceivedByLabTicks;
                    row.ImportedDateTicks = syncObject.ImportedDateTicks;
                    row.FieldWorkOrderSoilTestID = syncObject.FieldWorkOrderSoilTestID;
                }
                row.Deleted = revision.Deleted;

                // The row is appended before its revision record is built. If
                // ToDatabaseRevisionFast throws, this row is already in FastUpdates even though
                // the result reports failure.
                FastUpdates.Add(row);
                // The revision record uses the payload's id and the row's own TableName, so it
                // refers to the same table and key as the row queued just above.
                FastUpdates.Add(revision.ToDatabaseRevisionFast(syncObject.SoilSampleID, row.TableName));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_SoilSample_V2_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}
