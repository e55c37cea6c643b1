/*
 * Turns a received zone report revision into local database writes. The outer factory carries the
 * received-object name "vrzonereport" and forwards each call to the V1 factory's FastUpdates
 * overload. That overload copies the deserialized fields into a fast-update row and appends it and
 * its revision row to the caller's list. The second V1 overload loads and saves the row directly.
 * Neither V1 overload logs; failures come back only as Success false with the exception text.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using NLog;
using Scrutor;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Channels;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("vrzonereport")]
    [SRDISingleton]
    internal class Obj_VRZoneReport_Factory : IObj_Factory
    {

        /// <summary>
        /// Injected by the constructor; the only target of ProcessRevision below.
        /// </summary>
        Obj_VRZoneReport_V1_Factory v1Factory = null;
        public Obj_VRZoneReport_Factory(Obj_VRZoneReport_V1_Factory obj_VRZoneReport_V1_Factory)
        {
            v1Factory = obj_VRZoneReport_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    /// <summary>
    /// Has no constructor and no logger, so errors here exist only in the returned result.
    /// </summary>
    [SRDISingleton]
    internal class Obj_VRZoneReport_V1_Factory
    {
        /// <summary>
        /// Saves immediately: the row is built from DBInfo and the ID, overwritten with the
        /// incoming values, and saved with a Revision made from the remote one.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                //Deserialize the object
                Obj_VRZoneReport_V1 sync_vrzonereport_v1 = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_VRZoneReport_V1>(revision.ObjectData);
                VRZoneReport vrzonereport = new VRZoneReport(revision.DBInfo, sync_vrzonereport_v1.VRZoneReportID);
                vrzonereport.VRZoneReportID = sync_vrzonereport_v1.VRZoneReportID;
                vrzonereport.FarmID = sync_vrzonereport_v1.FarmID;
                vrzonereport.ReportDateTicks = sync_vrzonereport_v1.ReportDateTicks;
                vrzonereport.FarmContactID = sync_vrzonereport_v1.FarmContactID;
                vrzonereport.Description = sync_vrzonereport_v1.Description;
                // Unlike the observation factory, every field is copied even when the revision is
                // deleted; Deleted only sets the flag.
                vrzonereport.Deleted = revision.Deleted;
                Revision revisionFromRemote = revision.ToDatabaseRevision(sync_vrzonereport_v1.VRZoneReportID, vrzonereport);
                vrzonereport.Save(revisionFromRemote);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // The exception text is returned in ErrorMessage and not logged anywhere.
                result.ErrorMessage = "Obj_VRZoneReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                //Deserialize the object
                Obj_VRZoneReport_V1 sync_task_v1 = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_VRZoneReport_V1>(revision.ObjectData);
			    VRZoneReport_FastUpdate vrzonereport = new VRZoneReport_FastUpdate();
				vrzonereport.VRZoneReportID = sync_task_v1.VRZoneReportID;
				vrzonereport.FarmID = sync_task_v1.FarmID;
				vrzonereport.ReportDateTicks = sync_task_v1.ReportDateTicks;
				vrzonereport.FarmContactID = sync_task_v1.FarmContactID;
				vrzonereport.Description = sync_task_v1.Description;
				// All columns plus the Deleted flag are copied regardless of deletion, so a
				// deleted row still carries its last values.
				vrzonereport.Deleted = revision.Deleted;
				// Keyed by report ID and the row's table name so the revision row refers to the
				// data row appended next.
				Revision_FastUpdate revisionFromRemote = revision.ToDatabaseRevisionFast(sync_task_v1.VRZoneReportID, vrzonereport.TableName);
				// Appended in row-then-revision order, and only when deserialization and copying
				// succeeded.
				FastUpdates.Add(vrzonereport);
				FastUpdates.Add(revisionFromRemote);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_VRZoneReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }
}
