/*
 * Applies incoming plant-stand report revisions. The registered singleton factory forwards each
 * received revision to the V1 factory's batching overload, which deserializes the JSON, fills a
 * PlantStandReport_FastUpdate and queues it with its revision record in FastUpdates. The other V1
 * overload loads the PlantStandReport row and saves it directly. Failures come back as a
 * ProcessRevisionResult with Success false and the exception text in ErrorMessage.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("plantstandreport")]
    [SRDISingleton]//SRDISingleton
    internal class Obj_PlantStandReport_Factory : IObj_Factory
    {
        Obj_PlantStandReport_V1_Factory v1Factory;
        public Obj_PlantStandReport_Factory(Obj_PlantStandReport_V1_Factory obj_PlantStandReport_V1_Factory)
        {
            this.v1Factory = obj_PlantStandReport_V1_Factory;
        }
        /// <summary>
        /// Delegates to the batching overload only; nothing is written until the caller processes
        /// FastUpdates.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    [SRDISingleton]//SRDISingleton
    internal class Obj_PlantStandReport_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {
                Obj_PlantStandReport_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_PlantStandReport_V1>(revision.ObjectData);


                // If no row exists for this ID, Load clears the object and resets
                // PlantStandReportID to Guid.Empty, which is why the ID is assigned again just
                // below before saving.
                var plantstandReport = new PlantStandReport(revision.DBInfo, obj.PlantStandReportID);

                //overwrite the existing values (if any) with what this revision is supposed to be
                plantstandReport.PlantStandReportID = obj.PlantStandReportID;
                
                // Unlike the observation factory, every field is copied even when the revision is
                // a deletion, so a deleted report keeps the farm, contact, date and description
                // sent with it.
                plantstandReport.FarmID = obj.FarmID;
                plantstandReport.ReportDateTicks = obj.ReportDateTicks;
                plantstandReport.FarmContactID = obj.FarmContactID;
                plantstandReport.Description = obj.Description;
                plantstandReport.Deleted = revision.Deleted;

                //saving
                var newRevision = revision.ToDatabaseRevision(obj.PlantStandReportID, plantstandReport);
                // Save(Revision) runs SaveObject(false), so no new local revision is generated for
                // a change that came in from sync.
                plantstandReport.Save(newRevision);
                prr.Success = true;
            }
            catch (Exception ex)
            {
                prr.Success = false;
                prr.ErrorMessage = "Obj_PlantStandReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return prr;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {
                Obj_PlantStandReport_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_PlantStandReport_V1>(revision.ObjectData);

                var plantStandReport = new PlantStandReport_FastUpdate();
                //overwrite the existing values (if any) with what this revision is supposed to be
                plantStandReport.PlantStandReportID = obj.PlantStandReportID;

                plantStandReport.FarmID = obj.FarmID;
                plantStandReport.ReportDateTicks = obj.ReportDateTicks;
                plantStandReport.FarmContactID = obj.FarmContactID;
                plantStandReport.Description = obj.Description;
                plantStandReport.Deleted = revision.Deleted;

                //saving
                var newRevision = revision.ToDatabaseRevisionFast(obj.PlantStandReportID, plantStandReport.TableName);
                // Queued as the row and then its revision record. FastInsert2 on the row later
                // runs INSERT OR REPLACE, so an existing report with this ID is overwritten.
                FastUpdates.Add(plantStandReport);
                FastUpdates.Add(newRevision);
                prr.Success = true;
            }
            catch (Exception ex)
            {
                prr.Success = false;
                prr.ErrorMessage = "Obj_PlantStandReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();                
            }

            return prr;
        }
    }
}
