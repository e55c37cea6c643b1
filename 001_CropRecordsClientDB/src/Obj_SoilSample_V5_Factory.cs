/*
 * Applies one synced soil-sample revision whose payload is version-5 JSON, in one of two ways. The
 * first ProcessRevision deserializes the payload and loads the matching SoilSample row, or gets
 * cleared defaults when no row exists. Unless the revision is a deletion, it copies the version-5
 * fields onto that record, then saves it straight to SQLite. The second overload does the same
 * mapping onto a SoilSample_FastUpdate. Instead of writing, it appends that row and a
 * Revision_FastUpdate row to the caller's list. Both overloads turn any exception into a failed
 * ProcessRevisionResult rather than throwing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_SoilSample_V5_Factory
    {
        /// <summary>
        /// Direct-write path. A deletion skips the field copy, so the record keeps whatever Load
        /// found and only its Deleted flag changes. Saving then rewrites the stored row with
        /// deleted=1. If the id was never stored, it inserts a row that holds only defaults and
        /// deleted=1.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();
            try
            {
                // A payload that is the JSON literal null deserializes to null instead of
                // throwing, hence the check below; malformed JSON throws here and lands in the
                // catch.
                var soilSampleDto = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_SoilSample_V5>(revision.ObjectData);
                if (soilSampleDto == null)
                {
                    throw new ArgumentNullException(nameof(soilSampleDto), "Deserialized SoilSample DTO is null.");
                }

                // Load existing or create new
                SoilSample soilSample = new SoilSample(revision.DBInfo, soilSampleDto.SoilSampleID);

                // Version 5 has no PreparedByLabTicks, so that column keeps the value Load read
                // from an existing row, or 0 for a new one.
                if (!revision.Deleted)
                {
                    // Map fields from DTO to record
                    soilSample.FieldOperationID = soilSampleDto.FieldOperationID;
                    soilSample.FieldWorkOrderSoilTestID = soilSampleDto.FieldWorkOrderSoilTestID;
                    soilSample.CompanyID = soilSampleDto.CompanyID;
                    soilSample.FarmID = soilSampleDto.FarmID;
                    soilSample.FieldID = soilSampleDto.FieldID;
                    soilSample.CropPlantingID = soilSampleDto.CropPlantingID;
                    soilSample.SoilTestSampleNameID = soilSampleDto.SoilTestSampleNameID;
                    soilSample.SampleName = soilSampleDto.SampleName;
                    soilSample.Depth = soilSampleDto.Depth;
                    soilSample.Priority = soilSampleDto.Priority;
                    soilSample.Notes = soilSampleDto.Notes;
                    soilSample.Lab = soilSampleDto.Lab;
                    soilSample.SampledDateTicks = soilSampleDto.SampledDateTicks;
                    soilSample.ReceivedByLabTicks = soilSampleDto.ReceivedByLabTicks;
                    soilSample.ImportedDateTicks = soilSampleDto.ImportedDateTicks;
                    soilSample.SoilTestID = soilSampleDto.SoilTestID;
                    soilSample.Package = soilSampleDto.Package;
                    soilSample.InvoicePackage = soilSampleDto.InvoicePackage;
                    soilSample.BatchID = soilSampleDto.BatchID;
                    soilSample.BatchSampleNumber = soilSampleDto.BatchSampleNumber;
                    soilSample.StatusHistory = soilSampleDto.StatusHistory;
                    soilSample.MachinesImported = soilSampleDto.MachinesImported;
                    soilSample.RedoMachines = soilSampleDto.RedoMachines;
                }

                // Assigned on both branches, so a non-deleted revision writes deleted=0 and undoes
                // an earlier soft delete of the same row.
                soilSample.Deleted = revision.Deleted;

                // Save to DB
                Revision revisionRow = revision.ToDatabaseRevision(soilSampleDto.SoilSampleID, soilSample);
                // Save with a Revision argument goes through SaveObject(false), so applying a
                // synced change does not call NewRevision and generate another revision of its
                // own.
                soilSample.Save(revisionRow);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // ex.ToString() carries the exception type, message and stack trace; the error is
                // returned, not rethrown, so callers must check Success.
                result.ErrorMessage = "Obj_SoilSample_V5_Factory.ProcessRevision (standard) Failed: " + ex.ToString();
            }

            return result;
        }

        /// <summary>
        /// Batched path that does no database I/O itself. On success it appends exactly two entries
        /// to FastUpdates, first the soil-sample row and then its revision row.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(
            Revision_v1 revision,
            ClientDeviceUser clientDeviceUser,
            ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                // Deserialize DTO from PCL
                var soilSampleDto = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_SoilSample_V5>(revision.ObjectData);
                if (soilSampleDto == null)
                {
                    throw new ArgumentNullException(nameof(soilSampleDto), "Deserialized SoilSample DTO for FastUpdate is null.");
                }

                // Create FastUpdate record
                SoilSample_FastUpdate soilSample = new SoilSample_FastUpdate { SoilSampleID = soilSampleDto.SoilSampleID };

                // Same version-5 field set as the direct path, but nothing is loaded first. A
                // deletion therefore sends only the id, the Deleted flag and whatever defaults
                // SoilSample_FastUpdate has.
                if (!revision.Deleted)
                {
                    soilSample.FieldOperationID = soilSampleDto.FieldOperationID;
                    soilSample.FieldWorkOrderSoilTestID = soilSampleDto.FieldWorkOrderSoilTestID;
                    soilSample.CompanyID = soilSampleDto.CompanyID;
                    soilSample.FarmID = soilSampleDto.FarmID;
                    soilSample.FieldID = soilSampleDto.FieldID;
                    soilSample.CropPlantingID = soilSampleDto.CropPlantingID;
                    soilSample.SoilTestSampleNameID = soilSampleDto.SoilTestSampleNameID;
                    soilSample.SampleName = soilSampleDto.SampleName;
                    soilSample.Depth = soilSampleDto.Depth;
                    soilSample.Priority = soilSampleDto.Priority;
                    soilSample.Notes = soilSampleDto.Notes;
                    soilSample.Lab = soilSampleDto.Lab;
                    soilSample.SampledDateTicks = soilSampleDto.SampledDateTicks;
                    soilSample.ReceivedByLabTicks = soilSampleDto.ReceivedByLabTicks;
                    soilSample.ImportedDateTicks = soilSampleDto.ImportedDateTicks;
                    soilSample.SoilTestID = soilSampleDto.SoilTestID;
                    soilSample.Package = soilSampleDto.Package;
                    soilSample.InvoicePackage = soilSampleDto.InvoicePackage;
                    soilSample.BatchID = soilSampleDto.BatchID;
                    soilSample.BatchSampleNumber = soilSampleDto.BatchSampleNumber;
                    soilSample.StatusHistory = soilSampleDto.StatusHistory;
                    soilSample.MachinesImported = soilSampleDto.MachinesImported;
                    soilSample.RedoMachines = soilSampleDto.RedoMachines;
                }

                soilSample.Deleted = revision.Deleted;

                // Also create a Revision_FastUpdate row
                Revision_FastUpdate revisionRow = revision.ToDatabaseRevisionFast(soilSampleDto.SoilSampleID, soilSample.TableName);

                // Both Adds come after deserializing, mapping and building the revision row, so a
                // failure in any of those leaves the list unchanged. A null FastUpdates throws
                // here and is reported as a failure.
                FastUpdates.Add(soilSample);
                FastUpdates.Add(revisionRow);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_SoilSample_V5_Factory.ProcessRevision (FastUpdate) Failed: " + ex.ToString();
            }

            return result;
        }
    }
}
