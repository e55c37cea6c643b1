/*
 * Applies incoming field history report revisions to the local database. The outer factory is
 * registered under the received object name and forwards every call to the version 1 factory's
 * queued path. The version 1 factory also has a direct path that loads, updates and saves the
 * report at once. Unlike the other report factories, it copies every column whatever the Deleted
 * flag, and it has no logger.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using JalmeDor.Core.Login;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldhistoryreport")]
    [SRDISingleton]
    internal class Obj_FieldHistoryReport_Factory : IObj_Factory
    {
        Obj_FieldHistoryReport_V1_Factory _obj_FieldHistoryReport_V1_Factory;
        public Obj_FieldHistoryReport_Factory(Obj_FieldHistoryReport_V1_Factory obj_FieldHistoryReport_V1_Factory)
        {
            _obj_FieldHistoryReport_V1_Factory = obj_FieldHistoryReport_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only the overload that takes FastUpdates is reached from here, and it fills the
            // caller's list.
            return _obj_FieldHistoryReport_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_FieldHistoryReport_V1_Factory
    {

        /// <summary>
        /// Direct path: loads the report row by id, overwrites every column from the payload and
        /// saves it with a database revision derived from the incoming one.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult res = new ProcessRevisionResult();

            try
            {
                Obj_FieldHistoryReport_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FieldHistoryReport_V1>(revision.ObjectData);

                FieldHistoryReport dbobj = new FieldHistoryReport(revision.DBInfo, obj.FieldHistoryReportID);

                dbobj.FieldHistoryReportID = obj.FieldHistoryReportID;

                // No Deleted check guards these assignments, so a deleted revision still writes
                // its payload values into the row.
                dbobj.FarmContactID = obj.FarmContactID;
             
                dbobj.ReportDataJSON = obj.ReportDataJSON;
                dbobj.Description = obj.Description;
                dbobj.ReportDataVersion = obj.ReportDataVersion;
                dbobj.FarmID = obj.FarmID;
                // SpecifyKind marks the date as UTC without converting it, so the clock value from
                // the payload is kept.
                dbobj.ReportDate = DateTime.SpecifyKind(obj.ReportDate, DateTimeKind.Utc);
               
                dbobj.Deleted = revision.Deleted;


                Revision dbrev = revision.ToDatabaseRevision(obj.FieldHistoryReportID, dbobj);
                dbobj.Save(dbrev);

                res.Success = true;

            }
            catch (Exception ex)
            {
                res.Success = false;
                // The error is only returned in the result; this class has no logger, so nothing
                // is logged.
                res.ErrorMessage = "Obj_FieldHistoryReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();

            }

            return res;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            ProcessRevisionResult res = new ProcessRevisionResult();

            try
            {
                Obj_FieldHistoryReport_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FieldHistoryReport_V1>(revision.ObjectData);

                // Queued path: a new FastUpdate holds just the payload values and reads nothing
                // from the database.
                FieldHistoryReport_FastUpdate dbobj = new FieldHistoryReport_FastUpdate();

              
                dbobj.FieldHistoryReportID = obj.FieldHistoryReportID;

                dbobj.FarmContactID = obj.FarmContactID;
           
                dbobj.ReportDataJSON = obj.ReportDataJSON;
                dbobj.Description = obj.Description;
                dbobj.ReportDataVersion = obj.ReportDataVersion;
                dbobj.FarmID = obj.FarmID;
                dbobj.ReportDate = DateTime.SpecifyKind(obj.ReportDate, DateTimeKind.Utc);
                
                dbobj.Deleted = revision.Deleted;

                // The revision is tied to the queued row through the report id and the
                // FastUpdate's TableName.
                Revision_FastUpdate dbrevision = revision.ToDatabaseRevisionFast(obj.FieldHistoryReportID, dbobj.TableName);


                // The row is added first, then its revision, and only after every step above
                // succeeded. An exception skips both.
                FastUpdates.Add(dbobj);
                FastUpdates.Add(dbrevision);

                res.Success = true;

            }
            catch (Exception ex)
            {
                res.Success = false;
                // On failure the list is left unchanged, and the exception text comes back without
                // being logged.
                res.ErrorMessage = "Obj_FieldHistoryReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();

            }   

  

            return res;
        }

    }
}
