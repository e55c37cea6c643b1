/*
 * Turns received "variablerateprescriptionexport" sync revisions into local prescription export
 * records. The outer factory forwards each revision to the V1 factory's fast-update overload. That
 * overload deserializes the revision's JSON, copies every field into a fast-update row, and queues
 * the row and its revision row on the caller's list for a later batched write. The second V1
 * overload instead loads a full record and saves it straight away. Both overloads catch any
 * exception and report it through ProcessRevisionResult rather than throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;


namespace CropRecordsClientDB
{
    /// <summary>
    /// Tagged with the received sync object name "variablerateprescriptionexport"; the only state
    /// it keeps is the V1 factory passed to the constructor.
    /// </summary>
    [SRDISingleton]
    [Attribute_SyncObjectName_Received("variablerateprescriptionexport")]
    class Obj_VariableRatePrescriptionExport_Factory: IObj_Factory
    {
        private Obj_VariableRatePrescriptionExport_V1_Factory ars;
        public Obj_VariableRatePrescriptionExport_Factory(Obj_VariableRatePrescriptionExport_V1_Factory obj_VariableRatePrescriptionExport_V1_Factory)
        {
            ars = obj_VariableRatePrescriptionExport_V1_Factory;
        }

        /// <summary>
        /// This is the main factory class.  
        /// It will call the correct factory class based on the Sync_Version that this object is currently on
        /// </summary>
        /// <param name="revision"></param>
        /// <returns></returns>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Every revision goes to the V1 fast-update overload whatever its version, so nothing
            // is written to the database here; the row and revision are only appended to
            // FastUpdates for the caller to execute.
            return ars.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }

        
    }


    [SRDISingleton]
    class Obj_VariableRatePrescriptionExport_V1_Factory
    {
        /// <summary>
        /// Only the fast-update overload writes to this logger; the direct-save overload reports
        /// failures solely through its result.
        /// </summary>
        private readonly ILogger<Obj_VariableRatePrescriptionExport_V1_Factory> _logger;
        public Obj_VariableRatePrescriptionExport_V1_Factory(ILogger<Obj_VariableRatePrescriptionExport_V1_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Direct-save path: the record is written to the database inside this call instead of
        /// being queued as a fast update.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult retval = new ProcessRevisionResult();

            try
            {
                // If ObjectData deserializes to null, the next line's property access throws, and
                // the catch turns that into a failed result.
                Obj_VariableRatePrescriptionExport_V1 syncObj = JsonConvert.DeserializeObject<Obj_VariableRatePrescriptionExport_V1>(revision.ObjectData);
                // The record is built from DBInfo and the incoming ID before any fields are
                // copied, so every synced field below overwrites whatever that construction
                // produced.
                VariableRatePrescriptionExport ars = new VariableRatePrescriptionExport(revision.DBInfo, syncObj.VariableRatePrescriptionExportID);
                ars.VariableRatePrescriptionExportID = syncObj.VariableRatePrescriptionExportID;
                ars.FarmID = syncObj.FarmID;
                ars.FieldID = syncObj.FieldID;
                ars.CropPlantingID = syncObj.CropPlantingID;
                ars.VariableRatePrescriptionID = syncObj.VariableRatePrescriptionID;
                ars.FarmContactID = syncObj.FarmContactID;
                ars.ExportTimeStampTicks = syncObj.ExportTimeStampTicks;
                ars.PrescriptionType = syncObj.PrescriptionType;
                ars.Description = syncObj.Description;
                ars.ExportedCSV = syncObj.ExportedCSV;
                ars.Obsolete = syncObj.Obsolete;
                ars.PrescriptionFileName = syncObj.PrescriptionFileName;
                ars.DestinationFilePath = syncObj.DestinationFilePath;
                // The deleted flag comes from the revision, not from the deserialized object, so a
                // delete revision marks the row deleted even if its JSON says otherwise.
                ars.Deleted = revision.Deleted;
                // The database revision is built from the populated record and then handed to
                // Save, so the record must be fully filled in before this line.
                Revision rev = revision.ToDatabaseRevision(syncObj.VariableRatePrescriptionExportID, ars);
                ars.Save(rev);
                retval.Success = true;
            }
            catch (Exception e)
            {
                retval.Success = false;
                // e.ToString() includes the exception type and stack trace, so the message can be
                // long.
                retval.ErrorMessage = "Obj_VariableRatePrescriptionExport_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }

            return retval;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult retval = new ProcessRevisionResult();

            try
            {
                Obj_VariableRatePrescriptionExport_V1 syncObj = JsonConvert.DeserializeObject<Obj_VariableRatePrescriptionExport_V1>(revision.ObjectData);
                // The fast-update row is a plain field holder; no connection or DBInfo is needed
                // until the caller runs the batch.
                VariableRatePrescriptionExport_FastUpdate ars = new VariableRatePrescriptionExport_FastUpdate();
                ars.VariableRatePrescriptionExportID = syncObj.VariableRatePrescriptionExportID;
                ars.FarmID = syncObj.FarmID;
                ars.FieldID = syncObj.FieldID;
                ars.CropPlantingID = syncObj.CropPlantingID;
                ars.VariableRatePrescriptionID = syncObj.VariableRatePrescriptionID;
                ars.FarmContactID = syncObj.FarmContactID;
                ars.ExportTimeStampTicks = syncObj.ExportTimeStampTicks;
                ars.PrescriptionType = syncObj.PrescriptionType;
                ars.Description = syncObj.Description;
                ars.ExportedCSV = syncObj.ExportedCSV;
                ars.Obsolete = syncObj.Obsolete;
                ars.PrescriptionFileName = syncObj.PrescriptionFileName;
                ars.DestinationFilePath = syncObj.DestinationFilePath;
                ars.Deleted = revision.Deleted;
                // The revision row is tied to the record's ID and to the fast-update row's table
                // name.
                Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(syncObj.VariableRatePrescriptionExportID, ars.TableName);
                // The data row is added before its revision row, so the two stay next to each
                // other in the list in that order.
                FastUpdates.Add(ars);
                FastUpdates.Add(rev);
                retval.Success = true;
            }
            catch (Exception e)
            {
                retval.Success = false;
                retval.ErrorMessage = "Obj_VariableRatePrescriptionExport_V1_Factory.ProcessRevision Failed: " + e.ToString();
                // On failure nothing is added to FastUpdates, because both Add calls come after
                // every step that can throw.
                _logger.LogError(e.ToString());
            }

            return retval;
        }

        
    }
}
