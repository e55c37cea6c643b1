/*
 * Applies a synced soil-sample revision whose payload is version-6 JSON, mapping the same fields
 * as the version-5 handler plus PreparedByLabTicks. The standard overload deserializes the payload
 * and loads the existing SoilSample by id. It copies the fields unless the revision is a deletion
 * and saves the row at once. The FastUpdate overload maps onto a SoilSample_FastUpdate and only
 * appends it and a Revision_FastUpdate row to the caller's list. Any exception comes back as
 * Success=false with the full exception text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_SoilSample_V6_Factory
    {
        // Standard ADO.NET
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();
            try
            {
                // A JSON null payload yields null and is rejected just below; malformed JSON
                // throws from DeserializeObject. The catch converts either case to a failed
                // result.
                var soilSampleDto = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_SoilSample_V6>(revision.ObjectData);
                if (soilSampleDto == null)
                    throw new ArgumentNullException(nameof(soilSampleDto), "Deserialized SoilSample DTO is null.");

                // The constructor runs Load, so an existing row fills every field and a missing id
                // leaves the cleared defaults. Fields not copied below keep those values.
                SoilSample soilSample = new SoilSample(revision.DBInfo, soilSampleDto.SoilSampleID);

                // A deletion skips the copy: the loaded values are saved back unchanged with
                // deleted=1. An id that was never stored becomes a new row holding only defaults.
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
                    // The one field beyond version 5. A version-6 revision therefore overwrites
                    // the prepared timestamp, which a version-5 revision leaves as stored.
                    soilSample.PreparedByLabTicks = soilSampleDto.PreparedByLabTicks; // V6
                }

                // Set on both branches, so a non-deleted revision clears an earlier soft delete.
                soilSample.Deleted = revision.Deleted;
                Revision revisionRow = revision.ToDatabaseRevision(soilSampleDto.SoilSampleID, soilSample);
                // Goes through SaveObject(false), so no NewRevision is generated while applying a
                // synced revision.
                soilSample.Save(revisionRow);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_SoilSample_V6_Factory.ProcessRevision (standard) Failed: " + ex.ToString();
            }

            return result;
        }

        // FastUpdate ADO.NET
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var soilSampleDto = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_SoilSample_V6>(revision.ObjectData);
                if (soilSampleDto == null)
                    throw new ArgumentNullException(nameof(soilSampleDto), "Deserialized SoilSample DTO for FastUpdate is null.");

                // Nothing is loaded on this path, so a deletion carries only the id, Deleted and
                // the FastUpdate type's own defaults.
                SoilSample_FastUpdate soilSample = new SoilSample_FastUpdate { SoilSampleID = soilSampleDto.SoilSampleID };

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
                    soilSample.PreparedByLabTicks = soilSampleDto.PreparedByLabTicks;
                }

                soilSample.Deleted = revision.Deleted;
                // Built before either Add, so a failure here leaves the caller's list untouched.
                // It takes the same id and the FastUpdate row's TableName.
                Revision_FastUpdate revisionRow = revision.ToDatabaseRevisionFast(soilSampleDto.SoilSampleID, soilSample.TableName);
                FastUpdates.Add(soilSample);
                FastUpdates.Add(revisionRow);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_SoilSample_V6_Factory.ProcessRevision (FastUpdate) Failed: " + ex.ToString();
            }

            return result;
        }
    }
}
