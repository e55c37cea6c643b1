/*
 * Turns a revision's JSON ObjectData into a 3D map report row in two ways: one overload builds a
 * Map3DReport and saves it with its database revision at once, while the other builds a
 * fast-update row and revision and only appends them to the caller's list.
 * Obj_Map3DReports_Factory calls only the fast-update overload.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    //This class is injected into Obj_Map3DReports_Factory by the DI Framework due to the dependancy listed in the constructor
    //It is registered as a singleton, due to the CropRecordsPCL.SRDISingleton attribute, so there is only ever one injected in Obj_Map3DReports_Factory
    [CropRecordsPCL.SRDISingleton]
    class Obj_Map3DReports_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            // Returned as constructed; nothing in this method sets any of its fields.
            ProcessRevisionResult result = new ProcessRevisionResult();

            Obj_Map3DReports_V1 m3DReports_V1 = JsonConvert.DeserializeObject<Obj_Map3DReports_V1>(revision.ObjectData);

            Map3DReport map3DReport = new Map3DReport(revision.DBInfo, m3DReports_V1.Map3DReportID);

            map3DReport.Map3DReportID = m3DReports_V1.Map3DReportID;
            map3DReport.FarmID = m3DReports_V1.FarmID;
            map3DReport.Description = m3DReports_V1.Description;
            map3DReport.FarmContactID = m3DReports_V1.FarmContactID;
            map3DReport.ReportDateTicks = m3DReports_V1.ReportDateTicks;

            // Deleted comes from the revision itself, not the JSON payload, so a deletion is saved
            // through the same path as an edit.
            map3DReport.Deleted = revision.Deleted;

            // The database revision is built from the report ID and the row before Save receives
            // it.
            Revision databaseRevision = revision.ToDatabaseRevision(m3DReports_V1.Map3DReportID, map3DReport);

            map3DReport.Save(databaseRevision);

            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            Obj_Map3DReports_V1 m3DReports_V1 = JsonConvert.DeserializeObject<Obj_Map3DReports_V1>(revision.ObjectData);

            // Carries the same fields as Map3DReport in the first overload, but is not saved here.
            Map3DReports_FastUpdate map3DReport = new Map3DReports_FastUpdate();

            map3DReport.Map3DReportID = m3DReports_V1.Map3DReportID;
            map3DReport.FarmID = m3DReports_V1.FarmID;
            map3DReport.Description = m3DReports_V1.Description;
            map3DReport.FarmContactID = m3DReports_V1.FarmContactID;
            map3DReport.ReportDateTicks = m3DReports_V1.ReportDateTicks;
            map3DReport.Deleted = revision.Deleted;

            // The revision is tied to the row only by the report ID and the row's TableName.
            Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(m3DReports_V1.Map3DReportID, map3DReport.TableName);

            // The row is added before its revision, so the list holds each report followed by its
            // revision.
            FastUpdates.Add(map3DReport);
            FastUpdates.Add(databaseRevision);

            return result;
        }
    }
}
