/*
 * Applies one synced revision of a soil test report PDF record. The two-argument ProcessRevision
 * deserializes the JSON, builds a SoilTestReportPDF from the revision's database info and ID,
 * copies the fields and saves it at once. The overload with a FastUpdates list fills a
 * SoilTestReportPDF_FastUpdate and a Revision_FastUpdate and appends both for the caller to
 * execute later. Both log any exception and return it as a failed ProcessRevisionResult instead of
 * throwing.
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
    class Obj_SoilTestReportPDF_V1_Factory
    {
         /// <summary>
         /// Written only from the catch blocks.
         /// </summary>
         private ILogger<Obj_SoilTestReportPDF_V1_Factory> _logger;

        public Obj_SoilTestReportPDF_V1_Factory(ILogger<Obj_SoilTestReportPDF_V1_Factory> logger)
        {
            this._logger = logger;
        }

        /// <summary>
        /// Immediate-write path: deserialize, copy, build the database revision, then Save. Success
        /// is set only once Save returns.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevision = new ProcessRevisionResult();

            try
            {
                // Invalid JSON, or a JSON null leaving data null, surfaces as an exception caught
                // below.
                CropRecordsPCL.Sync.Obj_SoilTestReportPDF_V1 data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_SoilTestReportPDF_V1>(revision.ObjectData);
                SoilTestReportPDF Obj = new SoilTestReportPDF(revision.DBInfo, data.SoilTestReportPDFID);

                // Copied explicitly so the saved row carries the synced ID.
                Obj.SoilTestReportPDFID = data.SoilTestReportPDFID;
                 
                   
                    // A delete revision skips all payload fields, including ReportDate. Only the
                    // Deleted flag is applied over what the constructor produced.
                    if (revision.Deleted == false)
                    {
        		    
                     Obj.SoilTestReportID = data.SoilTestReportID;
               
                            
                    // SpecifyKind relabels the value as UTC without shifting its ticks. For
                    // example, 10:00 deserialized as Local stays 10:00 and becomes Kind Utc.
                    Obj.ReportDate = DateTime.SpecifyKind(data.ReportDate, DateTimeKind.Utc);
        	   
                            
                     Obj.FileReferenceID = data.FileReferenceID;
               
                            
                     Obj.FarmContactID = data.FarmContactID;
               
                            
                     Obj.FarmID = data.FarmID;
               
                    }
                    Obj.Deleted = revision.Deleted;
        	    

                // Created after the fields are set, since the populated object is passed in, and
                // then given to Save.
                Revision revz = revision.ToDatabaseRevision(data.SoilTestReportPDFID, Obj);
                Obj.Save(revz);
                
                processRevision.Success = true;
            }
            catch (Exception eProcessRevision)
            {
                processRevision.Success = false;
                // ToString carries the exception type, message and stack trace into the result.
                processRevision.ErrorMessage = "Obj_SoilTestReportPDF_V1_Factory.ProcessRevision Failed: " + eProcessRevision.ToString();
                _logger.LogError(eProcessRevision.ToString());
            }
            return processRevision;
        }

        /// <summary>
        /// Queue-only path. It makes no database call and adds exactly two entries to FastUpdates
        /// on success.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevision = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_SoilTestReportPDF_V1 data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_SoilTestReportPDF_V1>(revision.ObjectData);
                // New empty row, so fields skipped on a delete revision keep this type's own
                // initial values.
                SoilTestReportPDF_FastUpdate Obj = new SoilTestReportPDF_FastUpdate();
                
                Obj.SoilTestReportPDFID = data.SoilTestReportPDFID;
                

                    if (revision.Deleted == false)
                    {
        		    
                     Obj.SoilTestReportID = data.SoilTestReportID;
               
                            
                    // Same UTC relabelling as the immediate path, so both paths store the same
                    // ticks.
                    Obj.ReportDate = DateTime.SpecifyKind(data.ReportDate, DateTimeKind.Utc);
        	   
                            
                     Obj.FileReferenceID = data.FileReferenceID;
               
                            
                     Obj.FarmContactID = data.FarmContactID;
               
                            
                     Obj.FarmID = data.FarmID;
               
                    }
                    Obj.Deleted = revision.Deleted;
        	   
                // Keyed by the PDF ID and the row's TableName, not by the row object.
                Revision_FastUpdate revz = revision.ToDatabaseRevisionFast(data.SoilTestReportPDFID, Obj.TableName);

                // Row first, then its revision. An exception earlier in the block appends nothing.
                FastUpdates.Add(Obj);
                FastUpdates.Add(revz);

                processRevision.Success = true;
            }
            catch (Exception eProcessRevision)
            {
                processRevision.Success = false;
                processRevision.ErrorMessage = "Obj_SoilTestReportPDF_V1_Factory.ProcessRevision Failed: " + eProcessRevision.ToString();
                _logger.LogError(eProcessRevision.ToString());
            }

            return processRevision;
        }
     }
}
