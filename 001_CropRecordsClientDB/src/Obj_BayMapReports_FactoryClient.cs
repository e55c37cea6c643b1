/*
 * Handles bay map report revisions received through sync. Obj_BayMapReports_Factory gets the
 * version 1 factory injected and forwards to its batching path, which queues rows for a later fast
 * write. The other V1 path loads the report and saves it directly.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("baymapreport")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_BayMapReports_Factory : IObj_Factory
    {
        Obj_BayMapReports_V1_Factory xb;
        public Obj_BayMapReports_Factory(Obj_BayMapReports_V1_Factory obj_BayMapReports_V1_Factory)
        {
            xb = obj_BayMapReports_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return xb.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_BayMapReports_V1_Factory
    {
        /// <summary>
        /// Deserializes the revision's JSON, loads any existing report with that ID, overwrites
        /// every field from the client and saves with Save(rev), which adds no further revision.
        /// The result returned is a new ProcessRevisionResult that is not filled in.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult pr = new ProcessRevisionResult();
            // The JSON must deserialize to an object, since its members are read directly.
            Obj_BayMapReports_V1 objfromclient = JsonConvert.DeserializeObject<Obj_BayMapReports_V1>(revision.ObjectData);

            BayMapReport baymap = new BayMapReport(revision.DBInfo, objfromclient.BayMapReportID);

            // Reassigned because loading a missing ID leaves the object cleared with an empty ID.
            baymap.BayMapReportID = objfromclient.BayMapReportID;
            baymap.FarmID = objfromclient.FarmID;
            baymap.Description = objfromclient.Description;
            baymap.FarmContactID = objfromclient.FarmContactID;
            baymap.ReportDateTicks = objfromclient.ReportDateTicks;
            // Deletion comes from the revision, not from the JSON payload.
            baymap.Deleted = revision.Deleted;

            
            Revision rev = revision.ToDatabaseRevision(objfromclient.BayMapReportID, baymap);
            baymap.Save(rev);
            return pr;
        }

        /// <summary>
        /// Does no database work here. It appends the row and then its revision to FastUpdates for
        /// the caller to write later.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult pr = new ProcessRevisionResult();

            Obj_BayMapReports_V1 objfromclient = JsonConvert.DeserializeObject<Obj_BayMapReports_V1>(revision.ObjectData);
            BayMapReports_FastUpdate baymap = new BayMapReports_FastUpdate();
            baymap.BayMapReportID = objfromclient.BayMapReportID;
            baymap.FarmID = objfromclient.FarmID;
            baymap.Description = objfromclient.Description;
            baymap.FarmContactID = objfromclient.FarmContactID;
            baymap.ReportDateTicks = objfromclient.ReportDateTicks;
            baymap.Deleted = revision.Deleted;
            Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(objfromclient.BayMapReportID, baymap.TableName);
            FastUpdates.Add(baymap);
            FastUpdates.Add(rev);
            return pr;
        }

    }
}
