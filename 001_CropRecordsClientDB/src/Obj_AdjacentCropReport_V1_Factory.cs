/*
 * Applies a version-1 adjacent crop report revision from sync. It either loads and saves an
 * AdjacentCropReport at once, or queues an AdjacentCropReport_FastUpdate and its
 * Revision_FastUpdate for a batch write. Unlike the file and PDF factories, it copies every field
 * whether or not the revision is deleted. Exceptions become a failed ProcessRevisionResult
 * carrying the exception text; the class has no logger, so nothing is logged.
 */
using System;
using CropRecordsPCL;
using CropRecordsClientDB;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using System.Collections.Generic;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_AdjacentCropReport_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            try
            {
                Obj_AdjacentCropReport_V1 pcl3 = JsonConvert.DeserializeObject<Obj_AdjacentCropReport_V1>(revision.ObjectData);

                AdjacentCropReport sr3 = new AdjacentCropReport(revision.DBInfo, pcl3.AdjacentCropReportID);
                sr3.AdjacentCropReportID = pcl3.AdjacentCropReportID;
                sr3.FarmContactID = pcl3.FarmContactID;
                sr3.ReportDataJSON = pcl3.ReportDataJSON;
                sr3.CropFilter = pcl3.CropFilter;
                sr3.ReportDataVersion = pcl3.ReportDataVersion;
                int iYear = 0;
                // CropYear arrives as a string. Example: "2019" sets 2019, while "" or null leaves
                // CropYear at the value loaded from the database.
                if( int.TryParse( pcl3.CropYear, out iYear))
                { 
                    sr3.CropYear = iYear;
                }
                sr3.FarmID = pcl3.FarmID;
                sr3.ReportDate = System.DateTime.SpecifyKind(pcl3.ReportDate, DateTimeKind.Utc);

                // The deleted flag comes from the revision, not from the JSON payload.
                sr3.Deleted = revision.Deleted;

                Revision revision1 = revision.ToDatabaseRevision(pcl3.AdjacentCropReportID, sr3);

                sr3.Save(revision1);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                // The error is returned to the caller but not logged.
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_AdjacentCropReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return processRevisionResult;

        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            try
            {
                Obj_AdjacentCropReport_V1 pcl3 = JsonConvert.DeserializeObject<Obj_AdjacentCropReport_V1>(revision.ObjectData);

                AdjacentCropReport_FastUpdate sr3 = new AdjacentCropReport_FastUpdate();
                sr3.AdjacentCropReportID = pcl3.AdjacentCropReportID;
                sr3.FarmContactID = pcl3.FarmContactID;
                sr3.ReportDataJSON = pcl3.ReportDataJSON;
                sr3.CropFilter = pcl3.CropFilter;
                sr3.ReportDataVersion = pcl3.ReportDataVersion;
                int iYear = 0;
                // In this path a failed parse leaves CropYear at the new object's default.
                if (int.TryParse(pcl3.CropYear, out iYear))
                {
                    sr3.CropYear = iYear;
                }
                sr3.FarmID = pcl3.FarmID;
                sr3.ReportDate = System.DateTime.SpecifyKind(pcl3.ReportDate, DateTimeKind.Utc);

                sr3.Deleted = revision.Deleted;

                Revision_FastUpdate revision1 = revision.ToDatabaseRevisionFast(pcl3.AdjacentCropReportID, sr3.TableName); //Copies over data

                // The row is queued before its revision; if anything above throws, neither is
                // added.
                FastUpdates.Add(sr3);
                FastUpdates.Add(revision1);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_AdjacentCropReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return processRevisionResult;

        }
    }
}
