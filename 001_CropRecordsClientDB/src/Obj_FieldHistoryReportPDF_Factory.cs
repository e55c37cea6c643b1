/*
 * Applies incoming revisions of field history report PDFs to the local database, storing each
 * PDF's report, file reference, farm, contact and date. The outer factory is selected by the
 * received object name and forwards calls to the version 1 factory's fast path, which adds a row
 * update and its revision to a shared list. The direct path on the version 1 factory saves
 * immediately instead. Both paths deserialize the revision's JSON and return success or an error
 * message instead of throwing.
 */
using CropRecordsPCL;

using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using JalmeDor.Core.Login;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldhistoryreportpdf")]
    [SRDISingleton]
    internal class Obj_FieldHistoryReportPDF_Factory : IObj_Factory
    {
        Obj_FieldHistoryReportPDF_V1_Factory _obj_FieldHistoryReportPDF_V1_Factory;
        public Obj_FieldHistoryReportPDF_Factory(Obj_FieldHistoryReportPDF_V1_Factory obj_FieldHistoryReportPDF_V1_Factory)
        {
            _obj_FieldHistoryReportPDF_V1_Factory = obj_FieldHistoryReportPDF_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only the overload that takes FastUpdates is reached from here, and the entries land
            // in the caller's list.
            return _obj_FieldHistoryReportPDF_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_FieldHistoryReportPDF_V1_Factory
    {

        private Microsoft.Extensions.Logging.ILogger<Obj_FieldHistoryReportPDF_V1_Factory> _logger;
        public Obj_FieldHistoryReportPDF_V1_Factory(Microsoft.Extensions.Logging.ILogger<Obj_FieldHistoryReportPDF_V1_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Direct path: loads the PDF row by id, applies the incoming values and saves it with a
        /// database revision derived from the incoming one.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult res = new ProcessRevisionResult();

            try
            {
                Obj_FieldHistoryReportPDF_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FieldHistoryReportPDF_V1>(revision.ObjectData);

                FieldHistoryReportPDF dbobj = new FieldHistoryReportPDF(revision.DBInfo, obj.FieldHistoryReportPDFID);

                dbobj.FieldHistoryReportPDFID = obj.FieldHistoryReportPDFID;
                // When the revision is deleted, only the id and Deleted are touched, and the
                // loaded columns stay as they were.
                if (revision.Deleted == false)
                {
                    dbobj.FieldHistoryReportID = obj.FieldHistoryReportID;
                    // SpecifyKind relabels the incoming date as UTC without shifting it. For
                    // example, a value deserialized with an unspecified kind keeps the same hour
                    // and minute but is stored as UTC.
                    dbobj.ReportDate = DateTime.SpecifyKind(obj.ReportDate, DateTimeKind.Utc);
                    dbobj.FileReferenceID = obj.FileReferenceID;
                    dbobj.FarmContactID = obj.FarmContactID;
              
                    dbobj.FarmID = obj.FarmID;
                }
                dbobj.Deleted = revision.Deleted;


                Revision dbrev = revision.ToDatabaseRevision(obj.FieldHistoryReportPDFID, dbobj);
                dbobj.Save(dbrev);

                res.Success = true;

            }
            catch (Exception ex)
            {
                res.Success = false;
                res.ErrorMessage = "Obj_FieldHistoryReportPDF_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                
                // The exception text is both returned to the caller in ErrorMessage and logged.
                _logger.LogError(ex.ToString());
            }

            return res;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            ProcessRevisionResult res = new ProcessRevisionResult();

            try
            {
                Obj_FieldHistoryReportPDF_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FieldHistoryReportPDF_V1>(revision.ObjectData);

                // Fast path: a new FastUpdate object starts empty and is filled only from the
                // payload.
                FieldHistoryReportPDF_FastUpdate dbobj = new FieldHistoryReportPDF_FastUpdate();

              
                dbobj.FieldHistoryReportPDFID = obj.FieldHistoryReportPDFID;
                if (revision.Deleted == false)
                {
                    dbobj.FieldHistoryReportID = obj.FieldHistoryReportID;
                    // The date is relabelled as UTC here as well, so both paths store the same
                    // value for the same payload.
                    dbobj.ReportDate = DateTime.SpecifyKind(obj.ReportDate, DateTimeKind.Utc);
                    dbobj.FileReferenceID = obj.FileReferenceID;
                    dbobj.FarmContactID = obj.FarmContactID;

                    dbobj.FarmID = obj.FarmID;
                }


                dbobj.Deleted = revision.Deleted;

                // The revision points at the queued row through the PDF id and the FastUpdate's
                // TableName.
                Revision_FastUpdate dbrevision = revision.ToDatabaseRevisionFast(obj.FieldHistoryReportPDFID, dbobj.TableName);


                // Row first, then revision. Both are added only after every earlier step
                // succeeded, so a failure adds nothing.
                FastUpdates.Add(dbobj);
                FastUpdates.Add(dbrevision);

                res.Success = true;

            }
            catch (Exception ex)
            {
                res.Success = false;
                res.ErrorMessage = "Obj_FieldHistoryReportPDF_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                
                _logger.LogError(ex.ToString());
            }


       
            return res;
        }

    }
}
