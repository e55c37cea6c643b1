/*
 * Applies a version-1 adjacent crop report PDF revision from sync. The first ProcessRevision loads
 * the AdjacentCropReportPDF by ID, copies in the JSON fields and saves it straight away with a
 * database revision. The second builds an AdjacentCropReportPDF_FastUpdate and queues it, followed
 * by a Revision_FastUpdate, in the caller's list. Failures are logged and returned as an
 * unsuccessful ProcessRevisionResult.
 */
using System;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_AdjacentCropReportPDF_V1_Factory
    {

        private ILogger<Obj_AdjacentCropReportPDF_V1_Factory> _logger;
        public Obj_AdjacentCropReportPDF_V1_Factory( ILogger<Obj_AdjacentCropReportPDF_V1_Factory> logger)
        {
            _logger = logger;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            try
            {
                Obj_AdjacentCropReportPDF_V1 pcl3 = JsonConvert.DeserializeObject<Obj_AdjacentCropReportPDF_V1>(revision.ObjectData);

                AdjacentCropReportPDF sr3 = new AdjacentCropReportPDF(revision.DBInfo, pcl3.AdjacentCropReportPDFID);
                sr3.AdjacentCropReportPDFID = pcl3.AdjacentCropReportPDFID;

                // A deleted revision sets only the ID and the deleted flag; the other columns keep
                // the values loaded from the database.
                if(revision.Deleted == false)
                {
                    sr3.AdjacentCropReportID = pcl3.AdjacentCropReportID;
                // SpecifyKind relabels the time as UTC without shifting it: 10:00 with an
                // unspecified kind stays 10:00, now marked as UTC.
                sr3.ReportDate = System.DateTime.SpecifyKind(pcl3.ReportDate, DateTimeKind.Utc);
                sr3.FileReferenceID = pcl3.FileReferenceID;
                sr3.FarmContactID = pcl3.FarmContactID;
                sr3.FarmID = pcl3.FarmID;

                }
                
                sr3.Deleted = revision.Deleted;

                Revision revision1 = revision.ToDatabaseRevision(pcl3.AdjacentCropReportPDFID, sr3); //Copies over data

                sr3.Save(revision1);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                // Any exception ends in Success false, with the exception text in ErrorMessage and
                // in the log.
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_AdjacentCropReportPDF_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }

            return processRevisionResult;

        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            try
            {
                Obj_AdjacentCropReportPDF_V1 pcl3 = JsonConvert.DeserializeObject<Obj_AdjacentCropReportPDF_V1>(revision.ObjectData);

                // Starts from a new object, so for a deleted revision every field except the ID
                // and Deleted stays unset.
                AdjacentCropReportPDF_FastUpdate sr3 = new AdjacentCropReportPDF_FastUpdate();
                sr3.AdjacentCropReportPDFID = pcl3.AdjacentCropReportPDFID;

                if (revision.Deleted == false)
                {
                    sr3.AdjacentCropReportID = pcl3.AdjacentCropReportID;
                    sr3.ReportDate = System.DateTime.SpecifyKind(pcl3.ReportDate, DateTimeKind.Utc);
                    sr3.FileReferenceID = pcl3.FileReferenceID;
                    sr3.FarmContactID = pcl3.FarmContactID;
                    sr3.FarmID = pcl3.FarmID;
                }

                sr3.Deleted = revision.Deleted;

                // The revision is keyed by the PDF ID and the table name of the fast-update
                // object.
                Revision_FastUpdate revision1 = revision.ToDatabaseRevisionFast(pcl3.AdjacentCropReportPDFID, sr3.TableName); //Copies over data

                // The row goes into the list before its revision, and neither is added if an
                // earlier step throws.
                FastUpdates.Add(sr3);
                FastUpdates.Add(revision1);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_AdjacentCropReportPDF_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }

            return processRevisionResult;

        }


    }
}
