/*
 * Applies incoming revisions of field history report files, which link a report to a file
 * reference, to the local database. The outer factory is registered under the received object name
 * and forwards every call to the version 1 factory's batched path. The version 1 factory also has
 * a direct path that loads, updates and saves the row on the spot. Both paths deserialize the
 * revision's JSON and return success or an error message.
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
    [Attribute_SyncObjectName_Received("fieldhistoryreportfile")]
    [SRDISingleton]
    internal class Obj_FieldHistoryReportFile_Factory : IObj_Factory
    {
        Obj_FieldHistoryReportFile_V1_Factory _obj_FieldHistoryReportFile_V1_Factory;
        public Obj_FieldHistoryReportFile_Factory(Obj_FieldHistoryReportFile_V1_Factory obj_FieldHistoryReportFile_V1_Factory)
        {
            _obj_FieldHistoryReportFile_V1_Factory = obj_FieldHistoryReportFile_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only the overload that takes FastUpdates is used here, and the callee adds the
            // queued row and revision to the caller's list.
            return _obj_FieldHistoryReportFile_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_FieldHistoryReportFile_V1_Factory
    {

        private Microsoft.Extensions.Logging.ILogger<Obj_FieldHistoryReportFile_V1_Factory> _logger;
        public Obj_FieldHistoryReportFile_V1_Factory(Microsoft.Extensions.Logging.ILogger<Obj_FieldHistoryReportFile_V1_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Direct path: the row is loaded by the incoming id, changed, and saved with a database
        /// revision made from the incoming one.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult res = new ProcessRevisionResult();

            try
            {
                Obj_FieldHistoryReportFile_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FieldHistoryReportFile_V1>(revision.ObjectData);

                FieldHistoryReportFile dbobj = new FieldHistoryReportFile(revision.DBInfo, obj.FieldHistoryReportFileID);

                dbobj.FieldHistoryReportFileID = obj.FieldHistoryReportFileID;
                // For a deleted revision the report and file reference ids are left as loaded, and
                // only Deleted changes.
                if (revision.Deleted == false)
                {
                    dbobj.FieldHistoryReportID = obj.FieldHistoryReportID;
                    dbobj.FileReferenceID = obj.FileReferenceID;
                   
                }
                dbobj.Deleted = revision.Deleted;


                Revision dbrev = revision.ToDatabaseRevision(obj.FieldHistoryReportFileID, dbobj);
                dbobj.Save(dbrev);

                res.Success = true;

            }
            catch (Exception ex)
            {
                res.Success = false;
                res.ErrorMessage = "Obj_FieldHistoryReportFile_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                
                // The caller gets the exception text in ErrorMessage, and the same text is logged.
                _logger.LogError(ex.ToString());
            }

            return res;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            ProcessRevisionResult res = new ProcessRevisionResult();

            try
            {
                Obj_FieldHistoryReportFile_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FieldHistoryReportFile_V1>(revision.ObjectData);

                // Batched path: a new FastUpdate carries only what is set below and reads nothing
                // from the database.
                FieldHistoryReportFile_FastUpdate dbobj = new FieldHistoryReportFile_FastUpdate();


                dbobj.FieldHistoryReportFileID = obj.FieldHistoryReportFileID;
                if (revision.Deleted == false)
                {
                    dbobj.FieldHistoryReportID = obj.FieldHistoryReportID;
                    dbobj.FileReferenceID = obj.FileReferenceID;
                    
                }


                dbobj.Deleted = revision.Deleted;

                // The FastUpdate's TableName and the file id tie this revision to the queued row.
                Revision_FastUpdate dbrevision = revision.ToDatabaseRevisionFast(obj.FieldHistoryReportFileID, dbobj.TableName);


                // The pair is added row first, after every conversion step has finished. An
                // exception earlier in the method adds nothing to the list.
                FastUpdates.Add(dbobj);
                FastUpdates.Add(dbrevision);
                res.Success = true;




            }
            catch (Exception ex)
            {
                res.Success = false;
                // Failures come back in the result and are logged rather than rethrown.
                res.ErrorMessage = "Obj_FieldHistoryReportFile_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                
                _logger.LogError(ex.ToString());
            }



            return res;
        }

    }
}
