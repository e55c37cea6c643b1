/*
 * Applies incoming "sprayreportpdf" sync revisions to the local database.
 * Obj_SprayReportPDF_Factory forwards each revision to Obj_SprayReportPDF_V1_Factory, which
 * deserializes the revision's JSON into an Obj_SprayReportPDF_V1. The V1 factory has two paths.
 * One builds a SprayReportPDF and saves it at once, together with a database revision. The other
 * builds a SprayReportPDF_FastUpdate and a Revision_FastUpdate and appends both to the caller's
 * list for a later batch write. Both paths report failure through ProcessRevisionResult instead of
 * throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Tagged with the name "sprayreportpdf"; its only work is handing each revision to the V1
    /// factory it receives through the constructor.
    /// </summary>
    [Attribute_SyncObjectName_Received("sprayreportpdf")]
    [SRDISingleton()]
    class Obj_SprayReportPDF_Factory : IObj_Factory
    {
        private Obj_SprayReportPDF_V1_Factory _Obj_SprayReportPDF_V1_Factory;
        public Obj_SprayReportPDF_Factory(Obj_SprayReportPDF_V1_Factory obj_SprayReportPDF_V1_Factory)
        {
            this._Obj_SprayReportPDF_V1_Factory = obj_SprayReportPDF_V1_Factory;
        }

        /// <summary>
        /// This will process the revision and create it after evaluating what revisions should be added.
        /// </summary>
        /// <param name="revision"></param>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Always takes the batched overload, so nothing is written here; on success the
            // caller's FastUpdates list gains the new records.
            return _Obj_SprayReportPDF_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);

        }

    }

    [SRDISingleton()]
    class Obj_SprayReportPDF_V1_Factory
    {
        private ILogger<Obj_SprayReportPDF_V1_Factory> _logger;

        public Obj_SprayReportPDF_V1_Factory(ILogger<Obj_SprayReportPDF_V1_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Immediate-save path: constructs the row for the incoming ID, overwrites its fields and
        /// saves it with a revision built from the same data. Any exception, from malformed JSON to
        /// a database error, is caught, logged and turned into Success=false with the full
        /// exception text in ErrorMessage.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult revisionresult = new ProcessRevisionResult();
            try
            {

                Obj_SprayReportPDF_V1 obj = JsonConvert.DeserializeObject<Obj_SprayReportPDF_V1>(revision.ObjectData);

                SprayReportPDF sprayreportpdf = new SprayReportPDF(revision.DBInfo, obj.SprayReportPDFID);
                // The ID is assigned again after construction, so the row carries the incoming ID
                // whatever the constructor found.
                sprayreportpdf.SprayReportPDFID = obj.SprayReportPDFID;
                if (!revision.Deleted) //so that we'll clear out the fields when deleted.
                {
                    sprayreportpdf.SprayReportID = obj.SprayReportID;
                    // SpecifyKind relabels the value as UTC without shifting it: a deserialized
                    // 14:00 with Unspecified kind stays 14:00, now marked Utc.
                    sprayreportpdf.ReportDate = DateTime.SpecifyKind(obj.ReportDate, DateTimeKind.Utc);
                    sprayreportpdf.FileReferenceID = obj.FileReferenceID;
                    sprayreportpdf.FarmContactID = obj.FarmContactID;
                    sprayreportpdf.ReportType = obj.ReportType;
                    sprayreportpdf.FarmID = obj.FarmID;
                }
                sprayreportpdf.Deleted = revision.Deleted;

                // The database revision is built from the same ID and row object before Save, and
                // is then handed to Save.
                Revision databaserevision = revision.ToDatabaseRevision(obj.SprayReportPDFID, sprayreportpdf);
                sprayreportpdf.Save(databaserevision);
                revisionresult.Success = true;
            }
            catch (Exception e)
            {
                revisionresult.Success = false;
                revisionresult.ErrorMessage = "Obj_SprayReportPDF_V1_Factory.ProcessRevision Failed: " + e.ToString();
                _logger.LogError(e.ToString());
            }
            return revisionresult;
        }

        /// <summary>
        /// Batched path: nothing touches the database here. The row record and then its revision
        /// record are appended only after every step that can throw has run, so a failed call
        /// leaves FastUpdates unchanged. A null list makes the first Add throw, which is reported
        /// as a failure.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult revisionresult = new ProcessRevisionResult();
            try
            {

                Obj_SprayReportPDF_V1 obj = JsonConvert.DeserializeObject<Obj_SprayReportPDF_V1>(revision.ObjectData);
                //db insert

                SprayReportPDF_FastUpdate newsprayrepoirtpdf = new SprayReportPDF_FastUpdate();
                newsprayrepoirtpdf.SprayReportPDFID = obj.SprayReportPDFID;
                // For a deleted revision only the ID and the Deleted flag come from the revision;
                // every other field stays as the new record was created.
                if (!revision.Deleted) //so that we'll clear out the fields when deleted.
                {
                    newsprayrepoirtpdf.SprayReportID = obj.SprayReportID;
                    newsprayrepoirtpdf.ReportDate = DateTime.SpecifyKind(obj.ReportDate, DateTimeKind.Utc);
                    newsprayrepoirtpdf.FileReferenceID = obj.FileReferenceID;
                    newsprayrepoirtpdf.FarmContactID = obj.FarmContactID;
                    newsprayrepoirtpdf.ReportType = obj.ReportType;
                    newsprayrepoirtpdf.FarmID = obj.FarmID;







                }
                newsprayrepoirtpdf.Deleted = revision.Deleted;

                // The revision record uses the same ID and the table name the row record reports,
                // which ties the two queued entries to the same row.
                Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(obj.SprayReportPDFID, newsprayrepoirtpdf.TableName);

                FastUpdates.Add(newsprayrepoirtpdf);
                FastUpdates.Add(databaserevision);

                revisionresult.Success = true;
            }
            catch (Exception e)
            {
                revisionresult.Success = false;
                revisionresult.ErrorMessage = "Obj_SprayReportPDF_V1_Factory.ProcessRevision Failed: " + e.ToString();
                _logger.LogError(e.ToString());
            }
            return revisionresult;
        }
    }
}
