/*
 * Applies received sync revisions for variable-rate map report PDF records to the local database.
 * The registered factory forwards every revision to the V1 factory regardless of ObjectVersion.
 * The V1 factory deserializes revision.ObjectData and copies the report ID, report date, file
 * reference, farm contact and farm onto a row. It then either saves the row at once with a
 * matching Revision, or queues the row and its revision record on the caller's list. On delete
 * revisions only the PDF ID and the Deleted flag are set. Failures are logged and returned as an
 * unsuccessful result.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("variableratemapreportpdf")]
    [SRDISingleton]
    internal class Obj_VariableRateMapReportPDF_Factory : IObj_Factory
    {
        Obj_VariableRateMapReportPDF_V1_Factory _obj_VariableRateMapReportPDF_V1_Factory;

        public Obj_VariableRateMapReportPDF_Factory(
            Obj_VariableRateMapReportPDF_V1_Factory obj_VariableRateMapReportPDF_V1_Factory)
        {
            this._obj_VariableRateMapReportPDF_V1_Factory = obj_VariableRateMapReportPDF_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // No version check is made here: every payload is treated as V1.
            return this._obj_VariableRateMapReportPDF_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_VariableRateMapReportPDF_V1_Factory
    {
        readonly ILogger<Obj_VariableRateMapReportPDF_V1_Factory> log;

        public Obj_VariableRateMapReportPDF_V1_Factory(ILogger<Obj_VariableRateMapReportPDF_V1_Factory> logger)
        {
            log = logger;
        }

        /// <summary>
        /// Writes at once: Save receives the Revision built from this same row and ID.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                var vratReportPDF = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_VariableRateMapReportPDF_V1>(revision.ObjectData);

                VariableRateMapReportPDF vrmrpdf = new VariableRateMapReportPDF(revision.DBInfo, vratReportPDF.VariableRateMapReportPDFID);
                vrmrpdf.VariableRateMapReportPDFID = vratReportPDF.VariableRateMapReportPDFID;

                if (!revision.Deleted)
                {
                    vrmrpdf.VariableRateMapReportID = vratReportPDF.VariableRateMapReportID;
                    // SpecifyKind relabels the deserialized time as UTC without shifting it. A
                    // value read as 14:00 is stored as 14:00 UTC.
                    vrmrpdf.ReportDate = DateTime.SpecifyKind(vratReportPDF.ReportDate, DateTimeKind.Utc);
                    vrmrpdf.FileReferenceID = vratReportPDF.FileReferenceID;
                    vrmrpdf.FarmContactID = vratReportPDF.FarmContactID;
                    vrmrpdf.FarmID = vratReportPDF.FarmID;
                }
                // This is set in both cases, so a delete revision marks the row deleted without
                // touching its data fields.
                vrmrpdf.Deleted = revision.Deleted;

                Revision rev = revision.ToDatabaseRevision(vratReportPDF.VariableRateMapReportPDFID, vrmrpdf);
                vrmrpdf.Save(rev);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // The full exception text, stack trace included, goes into ErrorMessage as well as
                // into the log.
                result.ErrorMessage = "Obj_VariableRateMapReportPDF_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                log.LogError(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Deferred path: the row is appended first, then its revision record. Nothing is written
        /// to the database here.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                var vratReportPDF = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_VariableRateMapReportPDF_V1>(revision.ObjectData);

                VariableRateMapReportPDF_FastUpdate vrmrpdf = new VariableRateMapReportPDF_FastUpdate();
                vrmrpdf.VariableRateMapReportPDFID = vratReportPDF.VariableRateMapReportPDFID;

                if (!revision.Deleted)
                {
                    vrmrpdf.VariableRateMapReportID = vratReportPDF.VariableRateMapReportID;
                    // Uses the same UTC relabelling as the immediate path, so both paths store
                    // identical dates.
                    vrmrpdf.ReportDate = DateTime.SpecifyKind(vratReportPDF.ReportDate, DateTimeKind.Utc);
                    vrmrpdf.FileReferenceID = vratReportPDF.FileReferenceID;
                    vrmrpdf.FarmContactID = vratReportPDF.FarmContactID;
                    vrmrpdf.FarmID = vratReportPDF.FarmID;
                }
                vrmrpdf.Deleted = revision.Deleted;

                // The revision uses the row's TableName, so both queued entries name the same
                // table and ID.
                Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(vratReportPDF.VariableRateMapReportPDFID, vrmrpdf.TableName);

                FastUpdates.Add(vrmrpdf);
FastUpdates.Add(rev);

// Reached only after both entries are queued. An exception before the first Add queues nothing.
result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_VariableRateMapReportPDF_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                log.LogError(ex.ToString());
            }

            return result;
        }
    }
}
