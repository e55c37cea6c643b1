/*
 * Applies incoming revisions of field history report fields to the local database. The outer
 * factory is matched by the received object name and forwards each call to the version 1 factory's
 * fast path. That path queues a row update and its revision instead of writing them. The version 1
 * factory also has a direct path that saves the row and revision at once. Both paths deserialize
 * the revision's JSON payload and report failure through ProcessRevisionResult.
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
    [Attribute_SyncObjectName_Received("fieldhistoryreportfield")]
    [SRDISingleton]
    internal class Obj_FieldHistoryReportField_Factory : IObj_Factory
    {
        Obj_FieldHistoryReportField_V1_Factory _obj_FieldHistoryReportField_V1_Factory;
        public Obj_FieldHistoryReportField_Factory(Obj_FieldHistoryReportField_V1_Factory obj_FieldHistoryReportField_V1_Factory)
        {
            _obj_FieldHistoryReportField_V1_Factory = obj_FieldHistoryReportField_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only the overload that takes FastUpdates is reached from here, and the callee adds
            // to the caller's list.
            return _obj_FieldHistoryReportField_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_FieldHistoryReportField_V1_Factory
    {

        private Microsoft.Extensions.Logging.ILogger<Obj_FieldHistoryReportField_V1_Factory> _logger;
        public Obj_FieldHistoryReportField_V1_Factory(Microsoft.Extensions.Logging.ILogger<Obj_FieldHistoryReportField_V1_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Direct path: loads the row for the incoming id, overwrites its fields, then saves it
        /// together with a database revision built from the incoming one.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult res = new ProcessRevisionResult();

            try
            {
                Obj_FieldHistoryReportField_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FieldHistoryReportField_V1>(revision.ObjectData);

                FieldHistoryReportField dbobj = new FieldHistoryReportField(revision.DBInfo, obj.FieldHistoryReportFieldID);

                dbobj.FieldHistoryReportFieldID = obj.FieldHistoryReportFieldID;
                // A deleted revision sets only the id and the Deleted flag, so the row's other
                // columns keep the values it was loaded with.
                if (revision.Deleted == false)
                {
                    dbobj.FieldHistoryReportID = obj.FieldHistoryReportID;
                    dbobj.FieldID = obj.FieldID;
                    dbobj.ReportDataJSON = obj.ReportDataJSON;
                    
                    dbobj.ReportDataVersion = obj.ReportDataVersion;
                  
                }
                dbobj.Deleted = revision.Deleted;


                Revision dbrev = revision.ToDatabaseRevision(obj.FieldHistoryReportFieldID, dbobj);
                dbobj.Save(dbrev);

                res.Success = true;

            }
            catch (Exception ex)
            {
                res.Success = false;
                // The full exception text goes into the result for the caller and is also logged.
                // Failures are returned here instead of being rethrown.
                res.ErrorMessage = "Obj_FieldHistoryReportField_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                
                _logger.LogError(ex.ToString());
            }

            return res;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            ProcessRevisionResult res = new ProcessRevisionResult();

            try
            {
                Obj_FieldHistoryReportField_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FieldHistoryReportField_V1>(revision.ObjectData);

                // Fast path: a fresh FastUpdate object holds only the values set below; nothing is
                // read from the database.
                FieldHistoryReportField_FastUpdate dbobj = new FieldHistoryReportField_FastUpdate();


                dbobj.FieldHistoryReportFieldID = obj.FieldHistoryReportFieldID;
                if (revision.Deleted == false)
                {
                    dbobj.FieldHistoryReportID = obj.FieldHistoryReportID;
                    dbobj.FieldID = obj.FieldID;
                    dbobj.ReportDataJSON = obj.ReportDataJSON;
                    dbobj.ReportDataVersion = obj.ReportDataVersion;

                }


                dbobj.Deleted = revision.Deleted;

                // The revision is tied to the row through the same id and the FastUpdate's
                // TableName.
                Revision_FastUpdate dbrevision = revision.ToDatabaseRevisionFast(obj.FieldHistoryReportFieldID, dbobj.TableName);


                // Row and revision are added as a pair, row first. A failure before these calls
                // leaves the list unchanged.
                FastUpdates.Add(dbobj);
                FastUpdates.Add(dbrevision);
                res.Success = true;
               


            }
            catch (Exception ex)
            {
                res.Success = false;
                res.ErrorMessage = "Obj_FieldHistoryReportField_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                
                _logger.LogError(ex.ToString());
            }


    
            return res;
        }

    }
}
