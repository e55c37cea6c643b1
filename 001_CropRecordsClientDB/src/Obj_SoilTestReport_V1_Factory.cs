/*
 * Applies one synced soil test report revision. The two-argument ProcessRevision deserializes the
 * JSON into the sync model, builds a SoilTestReport by loading its ID from the revision's
 * database, overwrites every field and saves with a database revision. The FastUpdates overload
 * fills a SoilTestReport_FastUpdate and a Revision_FastUpdate and appends both for the caller to
 * execute. Unlike the format and PDF factories, this class has no logger, so failures are only
 * returned in ProcessRevisionResult.
 */
namespace CropRecordsClientDB
{
    using System;
    using System.Collections.Generic;

    // Setup Dependency Injection
    using CropRecordsPCL;
    using Microsoft.Extensions.Logging;

    using Newtonsoft.Json;
    using CropRecordsPCL.Models;

    [SRDISingleton]
    class Obj_SoilTestReport_V1_Factory
    {
        /// <summary>
        /// The constructor used here runs Load, so an existing row is read first and then fully
        /// overwritten by the payload.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevision = new ProcessRevisionResult();

            try
            {
                // A bad or null payload throws here or when data is first used, and it becomes a
                // failure result below.
                CropRecordsPCL.Sync.Obj_SoilTestReport_V1 data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_SoilTestReport_V1>(revision.ObjectData);
                SoilTestReport Obj = new SoilTestReport(revision.DBInfo, data.SoilTestReportID);

                // There is no Deleted check here, so every payload field is copied even on a
                // delete revision and the row keeps the full payload.
                Obj.SoilTestReportID = data.SoilTestReportID;
                   
        		Obj.FarmContactID = data.FarmContactID;
                
                Obj.ReportDataJSON = data.ReportDataJSON;
                
                Obj.Description = data.Description;
                
                Obj.Format = data.Format;
                
                Obj.ReportDataVersion = data.ReportDataVersion;
                
                Obj.FarmID = data.FarmID;
        	   
                    // Relabels the value as UTC without changing its ticks, matching how Load
                    // reads reportdate back.
                    Obj.ReportDate = DateTime.SpecifyKind(data.ReportDate, DateTimeKind.Utc);
        	   
                    Obj.Deleted = revision.Deleted;
        	    

                // Built after all fields are set and then passed to Save(Revision), which saves
                // without calling NewRevision.
                Revision revz = revision.ToDatabaseRevision(data.SoilTestReportID, Obj);
                Obj.Save(revz);
                
                processRevision.Success = true;
            }
            catch (Exception eProcessRevision)
            {
                processRevision.Success = false;
                // The error is returned only and never logged, because this class holds no logger.
                processRevision.ErrorMessage = "Obj_SoilTestReport_V1_Factory.ProcessRevision Failed: " + eProcessRevision.ToString();
            }
            return processRevision;
        }

        /// <summary>
        /// Queue-only variant. No database access happens, and two entries are appended on success.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevision = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_SoilTestReport_V1 data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_SoilTestReport_V1>(revision.ObjectData);
                // No load, so this object starts from its field initialisers and is filled
                // entirely from the payload.
                SoilTestReport_FastUpdate Obj = new SoilTestReport_FastUpdate();
                
                Obj.SoilTestReportID = data.SoilTestReportID;
                   
        		Obj.FarmContactID = data.FarmContactID;
                
                Obj.ReportDataJSON = data.ReportDataJSON;
                
                Obj.Description = data.Description;
                
                Obj.Format = data.Format;
                
                Obj.ReportDataVersion = data.ReportDataVersion;
                
                Obj.FarmID = data.FarmID;
        	   
                    Obj.ReportDate = DateTime.SpecifyKind(data.ReportDate, DateTimeKind.Utc);
        	   
                    Obj.Deleted = revision.Deleted;
        	   
                // Keyed by the report ID and the row's TableName "soiltestreports".
                Revision_FastUpdate revz = revision.ToDatabaseRevisionFast(data.SoilTestReportID, Obj.TableName);

                // Data row before revision. A failure earlier in the try block leaves the list
                // unchanged.
                FastUpdates.Add(Obj);
                FastUpdates.Add(revz);

                processRevision.Success = true;
            }
            catch (Exception eProcessRevision)
            {
                processRevision.Success = false;
                processRevision.ErrorMessage = "Obj_SoilTestReport_V1_Factory.ProcessRevision Failed: " + eProcessRevision.ToString();
            }

            return processRevision;
        }
     }
}
