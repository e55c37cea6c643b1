/*
 * Turns a received sync revision for a swat map report into local storage work. The outer factory
 * is tagged with the received name "swatmapreport" and registered as a singleton. It gets the
 * version-one factory through its constructor and forwards each revision to that factory's queued
 * overload. The version-one factory deserialises the revision's JSON object data into
 * Obj_SwatMapReports_V1. It then either writes the row at once through SwatMapReport or appends a
 * row update and a revision update to a caller-owned list. Both paths return a fresh
 * ProcessRevisionResult.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("swatmapreport")]
    [SRDISingleton()]
    internal class Obj_SwatMapReports_Factory : IObj_Factory
    {
        private readonly Obj_SwatMapReports_V1_Factory Obj_SwatMapReports_V1_Factory;

        public Obj_SwatMapReports_Factory(Obj_SwatMapReports_V1_Factory obj_SwatMapReports_V1_Factory)
        {
            Obj_SwatMapReports_V1_Factory = obj_SwatMapReports_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_SwatMapReports_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }



    [SRDISingleton()]
    internal class Obj_SwatMapReports_V1_Factory
    {
        /// <summary>
        /// Immediate path: the report is written to the database during this call rather than
        /// queued.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            Obj_SwatMapReports_V1 o_sr = JsonConvert.DeserializeObject<Obj_SwatMapReports_V1>(revision.ObjectData);

            // The constructor loads any row with this ID. If none exists, Load clears the object
            // to Guid.Empty, which is why the ID is assigned again on the next line.
            SwatMapReport swatMapReport = new SwatMapReport(revision.DBInfo, o_sr.SwatMapReportID);
            swatMapReport.SwatMapReportID = o_sr.SwatMapReportID;
            swatMapReport.FarmID = o_sr.FarmID;
            swatMapReport.Description = o_sr.Description;
            swatMapReport.FarmContactID = o_sr.FarmContactID;
            swatMapReport.ReportDateTicks = o_sr.ReportDateTicks;
            swatMapReport.Deleted = revision.Deleted;

            Revision dbRevision = revision.ToDatabaseRevision(o_sr.SwatMapReportID, swatMapReport);

            // This overload goes through SaveObject(false), so the received change is written
            // without a NewRevision call on this side.
            swatMapReport.Save(dbRevision);


            return result;
        }

        /// <summary>
        /// Queued path: nothing touches the database here. The row update and then its revision are
        /// appended, in that order, to FastUpdates for the caller to apply.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_SwatMapReports_V1 o_sr = JsonConvert.DeserializeObject<Obj_SwatMapReports_V1>(revision.ObjectData);

            SwatMapReports_FastUpdate swatMapReport = new SwatMapReports_FastUpdate();
            swatMapReport.SwatMapReportID = o_sr.SwatMapReportID;
            swatMapReport.FarmID = o_sr.FarmID;
            swatMapReport.Description = o_sr.Description;
            swatMapReport.FarmContactID = o_sr.FarmContactID;
            swatMapReport.ReportDateTicks = o_sr.ReportDateTicks;

            swatMapReport.Deleted = revision.Deleted;

            Revision_FastUpdate dbRevision1 = revision.ToDatabaseRevisionFast(o_sr.SwatMapReportID, swatMapReport.TableName);

            FastUpdates.Add(swatMapReport);
            FastUpdates.Add(dbRevision1);

            return result;
        }
    }
}
