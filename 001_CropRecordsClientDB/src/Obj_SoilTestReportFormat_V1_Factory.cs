/*
 * Applies one synced revision of a soil test report format to the local store, in one of two ways.
 * The two-argument ProcessRevision deserializes the revision's JSON, builds a SoilTestReportFormat
 * from the revision's database info and ID, copies the fields onto it, and saves it at once with a
 * database revision. The overload that takes a FastUpdates list writes nothing itself. It fills a
 * SoilTestReportFormat_FastUpdate row and a Revision_FastUpdate and appends both to the caller's
 * list for later execution. Both catch every exception, log it, and report failure through
 * ProcessRevisionResult instead of throwing.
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
    class Obj_SoilTestReportFormat_V1_Factory
    {
         /// <summary>
         /// Used only in the catch blocks, to record the full exception text.
         /// </summary>
         private ILogger<Obj_SoilTestReportFormat_V1_Factory> _logger;

        public Obj_SoilTestReportFormat_V1_Factory(ILogger<Obj_SoilTestReportFormat_V1_Factory> logger)
        {
            this._logger = logger;
        }

        /// <summary>
        /// Writes immediately. It deserializes, copies the fields, builds the database revision and
        /// calls Save, in that order, and reports Success only after Save returns.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevision = new ProcessRevisionResult();

            try
            {
                // Malformed JSON, or a JSON null that leaves data null, throws here or on the next
                // line and is turned into a failure result below.
                CropRecordsPCL.Sync.Obj_SoilTestReportFormat_V1 data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_SoilTestReportFormat_V1>(revision.ObjectData);
                SoilTestReportFormat Obj = new SoilTestReportFormat(revision.DBInfo, data.SoilTestReportFormatID);

                // The ID is copied from the payload even though it was also passed to the
                // constructor, so the row is keyed by the synced ID whatever the constructor did.
                Obj.SoilTestReportFormatID = data.SoilTestReportFormatID;
                 
                   
                    // On a delete revision the payload fields are not copied, so only the ID and
                    // the Deleted flag change. The other properties keep what the constructor gave
                    // them.
                    if (revision.Deleted == false)
                    {
        		    
                     Obj.ContactID = data.ContactID;
               
                            
                     Obj.Description = data.Description;
               
                            
                     Obj.Format = data.Format;
               
                            
                     Obj.Obsolete = data.Obsolete;
               
                    }
                    Obj.Deleted = revision.Deleted;
        	    

                // Built after every field is set, because the populated object is passed in. The
                // result is then handed to Save.
                Revision revz = revision.ToDatabaseRevision(data.SoilTestReportFormatID, Obj);
                Obj.Save(revz);
                
                processRevision.Success = true;
            }
            catch (Exception eProcessRevision)
            {
                processRevision.Success = false;
                // Exception.ToString includes the type, message and stack trace, prefixed here
                // with the class and method name.
                processRevision.ErrorMessage = "Obj_SoilTestReportFormat_V1_Factory.ProcessRevision Failed: " + eProcessRevision.ToString();
                _logger.LogError(eProcessRevision.ToString());
            }
            return processRevision;
        }

        /// <summary>
        /// Queues instead of writing. The caller receives two entries per successful call and must
        /// execute the list itself.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevision = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_SoilTestReportFormat_V1 data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_SoilTestReportFormat_V1>(revision.ObjectData);
                // A fresh row object with no database read, so on a delete revision the unset
                // fields stay at whatever this type initialises them to.
                SoilTestReportFormat_FastUpdate Obj = new SoilTestReportFormat_FastUpdate();
                
                Obj.SoilTestReportFormatID = data.SoilTestReportFormatID;
                

                    if (revision.Deleted == false)
                    {
        		    
                     Obj.ContactID = data.ContactID;
               
                            
                     Obj.Description = data.Description;
               
                            
                     Obj.Format = data.Format;
               
                            
                     Obj.Obsolete = data.Obsolete;
               
                    }
                    Obj.Deleted = revision.Deleted;
        	   
                // Only the ID and table name are passed, not the row object, so the queued
                // revision does not depend on the row's contents.
                Revision_FastUpdate revz = revision.ToDatabaseRevisionFast(data.SoilTestReportFormatID, Obj.TableName);

                // The data row is appended before its revision, and a failure earlier in the try
                // block appends neither.
                FastUpdates.Add(Obj);
                FastUpdates.Add(revz);

                processRevision.Success = true;
            }
            catch (Exception eProcessRevision)
            {
                processRevision.Success = false;
                processRevision.ErrorMessage = "Obj_SoilTestReportFormat_V1_Factory.ProcessRevision Failed: " + eProcessRevision.ToString();
                _logger.LogError(eProcessRevision.ToString());
            }

            return processRevision;
        }
     }
}
