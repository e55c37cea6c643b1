/*
 * Applies received generalfarmreportpdf sync revisions to the local database. The registered outer
 * factory passes each revision to the V1 factory's batched overload. That overload deserializes
 * the payload into a GeneralFarmReportPDF_FastUpdate and appends it, followed by its revision
 * record, to the caller's FastUpdates list for a later bulk write. A second V1 overload instead
 * loads the existing GeneralFarmReportPDF, copies the payload onto it and saves it with a database
 * revision. Both overloads turn any exception into a failed ProcessRevisionResult and log it.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Scrutor;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("generalfarmreportpdf")]
    [SRDISingleton]
    class Obj_GeneralFarmReportPDF_Factory : IObj_Factory
    {
        public Obj_GeneralFarmReportPDF_Factory(Obj_GeneralFarmReportPDF_V1_Factory obj_GeneralFarmReportPDF_V1_Factory)
        {
            _obj_GeneralFarmReportPDF_V1_Factory = obj_GeneralFarmReportPDF_V1_Factory;
        }

        Obj_GeneralFarmReportPDF_V1_Factory _obj_GeneralFarmReportPDF_V1_Factory;
        /// <summary>
        /// clientDeviceUser is forwarded unchanged; neither V1 overload uses it.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_GeneralFarmReportPDF_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);

        }

    }

    [SRDISingleton]
    class Obj_GeneralFarmReportPDF_V1_Factory 
    {
        public Obj_GeneralFarmReportPDF_V1_Factory(ILogger<Obj_GeneralFarmReportPDF_V1_Factory> logger)
        {
            _logger = logger;
        }

        ILogger<Obj_GeneralFarmReportPDF_V1_Factory> _logger;
        /// <summary>
        /// Constructing GeneralFarmReportPDF loads any existing row, so for a deleted revision the
        /// other columns keep their stored values and only the ID and Deleted are set.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new();

            try
            {
                Obj_GeneralFarmReportPDF_V1 obj_GeneralFarmReportPDF_V1 = JsonConvert.DeserializeObject<Obj_GeneralFarmReportPDF_V1>(revision.ObjectData);

                GeneralFarmReportPDF generalFarmReport = new(revision.DBInfo, obj_GeneralFarmReportPDF_V1.GeneralFarmReportPDFID);
                // Set again after construction because Load clears the ID when no row exists yet,
                // as happens for a PDF seen for the first time.
                generalFarmReport.GeneralFarmReportPDFID = obj_GeneralFarmReportPDF_V1.GeneralFarmReportPDFID;
                if (revision.Deleted == false)
                {
                    generalFarmReport.GeneralFarmReportID = obj_GeneralFarmReportPDF_V1.GeneralFarmReportID;
                    // SpecifyKind labels the deserialized time as UTC without shifting it, so the
                    // ticks written match the sender's value; for example, 10:00 with an
                    // unspecified kind stays 10:00 and is now marked UTC.
                    generalFarmReport.ReportDate = DateTime.SpecifyKind(obj_GeneralFarmReportPDF_V1.ReportDate, DateTimeKind.Utc);
                    generalFarmReport.FileReferenceID = obj_GeneralFarmReportPDF_V1.FileReferenceID;
                    generalFarmReport.FarmContactID = obj_GeneralFarmReportPDF_V1.FarmContactID;
                    generalFarmReport.FarmID = obj_GeneralFarmReportPDF_V1.FarmID;
                }

                generalFarmReport.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(obj_GeneralFarmReportPDF_V1.GeneralFarmReportPDFID, generalFarmReport);
                generalFarmReport.Save(databaseRevision);
                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_GeneralFarmReportPDF_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return processRevisionResult;
        }

        /// <summary>
        /// For a deleted revision only the ID and Deleted are copied, so the queued INSERT OR
        /// REPLACE writes Guid.Empty and the FastUpdate's default DateTime.Now report date over the
        /// other columns.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new();

            try
            {
                Obj_GeneralFarmReportPDF_V1 obj_GeneralFarmReportPDF_V1 = JsonConvert.DeserializeObject<Obj_GeneralFarmReportPDF_V1>(revision.ObjectData);

                GeneralFarmReportPDF_FastUpdate generalFarmReport = new();
                generalFarmReport.GeneralFarmReportPDFID = obj_GeneralFarmReportPDF_V1.GeneralFarmReportPDFID;
                if (revision.Deleted == false)
                {
                    generalFarmReport.GeneralFarmReportID = obj_GeneralFarmReportPDF_V1.GeneralFarmReportID;
                    generalFarmReport.ReportDate = DateTime.SpecifyKind(obj_GeneralFarmReportPDF_V1.ReportDate, DateTimeKind.Utc);
                    generalFarmReport.FileReferenceID = obj_GeneralFarmReportPDF_V1.FileReferenceID;
                    generalFarmReport.FarmContactID = obj_GeneralFarmReportPDF_V1.FarmContactID;
                    generalFarmReport.FarmID = obj_GeneralFarmReportPDF_V1.FarmID;
                }

                generalFarmReport.Deleted = revision.Deleted;
                // The revision record is keyed by the PDF ID and the generalfarmreportpdfs table
                // name taken from the row.
                Revision_FastUpdate revisionFastUpdate = revision.ToDatabaseRevisionFast(obj_GeneralFarmReportPDF_V1.GeneralFarmReportPDFID, generalFarmReport.TableName);
                // The row goes in before its revision, and neither is added if deserializing fails.
                FastUpdates.Add(generalFarmReport);
                FastUpdates.Add(revisionFastUpdate);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                // The full exception text goes into ErrorMessage and the log, and entries already
                // in FastUpdates from earlier revisions are kept.
                processRevisionResult.ErrorMessage = "Obj_GeneralFarmReportPDF_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return processRevisionResult;
        }
    }
}
