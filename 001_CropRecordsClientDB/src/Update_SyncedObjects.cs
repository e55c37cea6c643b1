/*
 * Applies scouting report and report-field revisions received through sync to the local database.
 * Each factory marked Attribute_SyncObjectName_Received is a singleton that forwards to its
 * version 1 factory. That factory deserialises the revision's JSON, copies the ID and, for
 * revisions that are not deleted, the remaining fields, then sets the deleted flag. One overload
 * saves the row at once; the other, which the outer factories call, queues a fast-update row and a
 * Revision_FastUpdate for a later batch write. Failures come back in ProcessRevisionResult rather
 * than as exceptions.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB.Database;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using System.Collections.Concurrent;
using System.Data.SQLite;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB
{
    #region Obj_FieldScoutingReportField
    /// <summary>
    /// Entry point for received objects named fieldscoutingreportfield. It holds no logic of its
    /// own and hands each revision to the batched version 1 path.
    /// </summary>
    [Attribute_SyncObjectName_Received("fieldscoutingreportfield")]
    [SRDISingleton]
    internal class Obj_FieldScoutingReportField_Factory : IObj_Factory
    {
        private Obj_FieldScoutingReportField_V1_Factory ans;

        public Obj_FieldScoutingReportField_Factory(Obj_FieldScoutingReportField_V1_Factory obj_FieldScoutingReportField_V1_Factory)
        {
            ans = obj_FieldScoutingReportField_V1_Factory;
        }

        /// <summary>
        /// The FastUpdates list is appended to, not replaced, and the ref is passed straight
        /// through.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return ans.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }  
    
    [SRDISingleton]
    internal class Obj_FieldScoutingReportField_V1_Factory
    {
        private readonly ILogger<Obj_FieldScoutingReportField_V1_Factory> _logger;

        public Obj_FieldScoutingReportField_V1_Factory(ILogger<Obj_FieldScoutingReportField_V1_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Immediate path: the entry is built from the database and the revision's row ID, updated
        /// from the JSON, and saved with a database revision made for the same ID.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser)
        {
            ProcessRevisionResult ans = new();
            try
            {
                var obj_fieldscoutingreportfield_v1 = JsonConvert.DeserializeObject<Obj_FieldScoutingReportField_V1>(revision.ObjectData);
                Field field = new Field(revision.DBInfo, obj_fieldscoutingreportfield_v1.FieldID);
                FieldScoutingReportField fieldscoutingreportfield = new(revision.DBInfo, obj_fieldscoutingreportfield_v1.FieldScoutingReportFieldID);

                fieldscoutingreportfield.FieldScoutingReportFieldID = obj_fieldscoutingreportfield_v1.FieldScoutingReportFieldID;

                // For a deleted revision, the link IDs keep whatever values the constructor gave
                // them, and only the deleted flag changes.
                if (revision.Deleted == false)
                {
                    fieldscoutingreportfield.FieldID = obj_fieldscoutingreportfield_v1.FieldID;
                    fieldscoutingreportfield.FieldScoutingReportID = obj_fieldscoutingreportfield_v1.FieldScoutingReportID;
                    fieldscoutingreportfield.CropPlantingID = obj_fieldscoutingreportfield_v1.CropPlantingID;
                    fieldscoutingreportfield.WeedObservationID = obj_fieldscoutingreportfield_v1.WeedObservationID;
                }

                fieldscoutingreportfield.Deleted = revision.Deleted;

                // The revision record is derived from the same row ID and the updated object, then
                // handed to Save.
                Revision revisionDB = revision.ToDatabaseRevision(obj_fieldscoutingreportfield_v1.FieldScoutingReportFieldID, fieldscoutingreportfield);
                fieldscoutingreportfield.Save(revisionDB);
                ans.Success = true;
            }
            catch (System.Exception ex)
            {
                // Any failure is caught here, including malformed JSON or a null result from
                // deserialisation that fails when its fields are read. The result carries the full
                // exception text, and the error is logged.
                ans.Success = false;
                ans.ErrorMessage = "Obj_FieldScoutingReportField_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return ans;
        }
        /// <summary>
        /// Batched path: nothing is written to the database here. The row and its revision are only
        /// queued for a later writer.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ans = new();
            try
            {
                var obj_fieldscoutingreportfield_v1 = JsonConvert.DeserializeObject<Obj_FieldScoutingReportField_V1>(revision.ObjectData);
                Field field = new Field(revision.DBInfo, obj_fieldscoutingreportfield_v1.FieldID);
                // A new FastUpdate object starts with Guid.Empty links and Deleted set to false. A
                // deleted revision therefore queues a row with empty link IDs and deleted=1.
                FieldScoutingReportField_FastUpdate fieldscoutingreportfield = new();

                fieldscoutingreportfield.FieldScoutingReportFieldID = obj_fieldscoutingreportfield_v1.FieldScoutingReportFieldID;

                if (revision.Deleted == false)
                {
                    fieldscoutingreportfield.FieldID = obj_fieldscoutingreportfield_v1.FieldID;
                    fieldscoutingreportfield.FieldScoutingReportID = obj_fieldscoutingreportfield_v1.FieldScoutingReportID;
                    fieldscoutingreportfield.CropPlantingID = obj_fieldscoutingreportfield_v1.CropPlantingID;
                    fieldscoutingreportfield.WeedObservationID = obj_fieldscoutingreportfield_v1.WeedObservationID;
                }

                fieldscoutingreportfield.Deleted = revision.Deleted;

                // The revision record is keyed by the row ID and by the table name
                // fieldscoutingreportfields, taken from the row object.
                Revision_FastUpdate revisionDB = revision.ToDatabaseRevisionFast(obj_fieldscoutingreportfield_v1.FieldScoutingReportFieldID, fieldscoutingreportfield.TableName);
                // The row is appended before its revision, so each processed revision adds two
                // entries in that order.
                FastUpdates.Add(fieldscoutingreportfield);
                FastUpdates.Add(revisionDB);
                ans.Success = true;
            }
            catch (System.Exception ex)
            {
                // This catch only fills in the result; no log entry is written on this path.
                ans.Success = false;
                ans.ErrorMessage = "Obj_FieldScoutingReportField_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return ans;
        }
    }
    #endregion
    #region Obj_FieldScoutingReport
    /// <summary>
    /// Entry point for received objects named fieldscoutingreport. It forwards each revision to the
    /// batched version 1 path.
    /// </summary>
    [Attribute_SyncObjectName_Received("fieldscoutingreport")]
    [SRDISingleton]
    internal class Obj_FieldScoutingReport_Factory : IObj_Factory
    {
        private Obj_FieldScoutingReport_V1_Factory ans;

        public Obj_FieldScoutingReport_Factory(Obj_FieldScoutingReport_V1_Factory obj_FieldScoutingReport_V1_Factory)
        {
            ans = obj_FieldScoutingReport_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return ans.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }  
    
    [SRDISingleton]
    internal class Obj_FieldScoutingReport_V1_Factory
    {
        private readonly ILogger<Obj_FieldScoutingReport_V1_Factory> _logger;

        public Obj_FieldScoutingReport_V1_Factory(ILogger<Obj_FieldScoutingReport_V1_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Immediate path for reports. It mirrors the report-field version but copies the farm,
        /// creator, description and date fields instead.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser)
        {
            ProcessRevisionResult ans = new();
            try
            {
                var obj_fieldscoutingreport_v1 = JsonConvert.DeserializeObject<Obj_FieldScoutingReport_V1>(revision.ObjectData);
                Field farm = new Field(revision.DBInfo, obj_fieldscoutingreport_v1.FarmID);
                FieldScoutingReport fieldscoutingreport = new(revision.DBInfo, obj_fieldscoutingreport_v1.FieldScoutingReportID);

                fieldscoutingreport.FieldScoutingReportID = obj_fieldscoutingreport_v1.FieldScoutingReportID;

                if (revision.Deleted == false)
                {
                    fieldscoutingreport.FarmID = obj_fieldscoutingreport_v1.FarmID;
                    fieldscoutingreport.CreatedByFarmContactID = obj_fieldscoutingreport_v1.CreatedByFarmContactID;
                    fieldscoutingreport.Description = obj_fieldscoutingreport_v1.Description;
                    // SpecifyKind marks the deserialised date as UTC without shifting its clock
                    // time; for example, 08:00 with an unspecified kind stays 08:00, now marked as
                    // UTC.
                    fieldscoutingreport.ReportDate = DateTime.SpecifyKind(obj_fieldscoutingreport_v1.ReportDate, DateTimeKind.Utc);
                }

                fieldscoutingreport.Deleted = revision.Deleted;

                Revision revisionDB = revision.ToDatabaseRevision(obj_fieldscoutingreport_v1.FieldScoutingReportID, fieldscoutingreport);
                fieldscoutingreport.Save(revisionDB);
                ans.Success = true;
            }
            catch (System.Exception ex)
            {
                ans.Success = false;
                ans.ErrorMessage = "Obj_FieldScoutingReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return ans;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ans = new();
            try
            {
                var obj_fieldscoutingreport_v1 = JsonConvert.DeserializeObject<Obj_FieldScoutingReport_V1>(revision.ObjectData);
                Field farm = new Field(revision.DBInfo, obj_fieldscoutingreport_v1.FarmID);
                // This is a fresh FastUpdate object, so for a deleted revision every field except
                // the ID and the deleted flag stays at its initial value.
                FieldScoutingReport_FastUpdate fieldscoutingreport = new();

                fieldscoutingreport.FieldScoutingReportID = obj_fieldscoutingreport_v1.FieldScoutingReportID;

                if (revision.Deleted == false)
                {   
                    fieldscoutingreport.FarmID = obj_fieldscoutingreport_v1.FarmID;
                    fieldscoutingreport.CreatedByFarmContactID = obj_fieldscoutingreport_v1.CreatedByFarmContactID;
                    fieldscoutingreport.Description = obj_fieldscoutingreport_v1.Description;
                    fieldscoutingreport.ReportDate = DateTime.SpecifyKind(obj_fieldscoutingreport_v1.ReportDate, DateTimeKind.Utc);
                }

                fieldscoutingreport.Deleted = revision.Deleted;

                // The revision is keyed by the report ID and the row's table name, and it is
                // queued after the row, as in the report-field path.
                Revision_FastUpdate revisionDB = revision.ToDatabaseRevisionFast(obj_fieldscoutingreport_v1.FieldScoutingReportID, fieldscoutingreport.TableName);
                FastUpdates.Add(fieldscoutingreport);
                FastUpdates.Add(revisionDB);
                ans.Success = true;
            }
            catch (System.Exception ex)
            {
                ans.Success = false;
                ans.ErrorMessage = "Obj_FieldScoutingReport_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return ans;
        }
    }
    #endregion
}
