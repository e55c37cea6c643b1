/*
 * Applies received sync revisions for fieldworkorderfieldwork objects. The outer factory, tagged
 * with the received object name, forwards every call to the V1 factory's list-based overload. Both
 * V1 overloads parse revision.ObjectData as JSON into Obj_FieldWorkOrderFieldWork_V1. One loads
 * the existing row, overwrites its fields and saves it with a database revision; the other builds
 * a FieldWorkOrderFieldWork_FastUpdate and a fast revision and adds both to the caller's list
 * without writing anything. Failures are returned in ProcessRevisionResult rather than thrown.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldworkorderfieldwork")]
    [SRDISingleton]
    internal class Obj_FieldWorkOrderFieldWork_Factory : IObj_Factory
    {
        /// <summary>
        /// The V1 factory that does the work; it is supplied through the constructor.
        /// </summary>
        private Obj_FieldWorkOrderFieldWork_V1_Factory afi;

        public Obj_FieldWorkOrderFieldWork_Factory(Obj_FieldWorkOrderFieldWork_V1_Factory obj_FieldWorkOrderFieldWork_V1_Factory)
        {
            this.afi = obj_FieldWorkOrderFieldWork_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            // Always takes the batched path, so nothing is written to the database during this
            // call.
            return afi.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    [SRDISingleton]
    internal class Obj_FieldWorkOrderFieldWork_V1_Factory
    {
        private ILogger<Obj_FieldWorkOrderFieldWork_V1_Factory> logger;
        public Obj_FieldWorkOrderFieldWork_V1_Factory(ILogger<Obj_FieldWorkOrderFieldWork_V1_Factory> logger)
        {
            this.logger = logger;
        }

        
        /// <summary>
        /// Direct path: reads and writes the database for each revision it applies.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult retval = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_FieldWorkOrderFieldWork_V1 v1_fieldworkorderfieldwork = JsonConvert.DeserializeObject<Obj_FieldWorkOrderFieldWork_V1>(revision.ObjectData);

                // The constructor loads any existing row; if there is none, Load clears the
                // fields, and the values set below replace them either way.
                FieldWorkOrderFieldWork fieldworkorderfieldwork = new FieldWorkOrderFieldWork(revision.DBInfo, v1_fieldworkorderfieldwork.FieldWorkOrderFieldWorkID);
                fieldworkorderfieldwork.FieldWorkOrderID = v1_fieldworkorderfieldwork.FieldWorkOrderID;
                fieldworkorderfieldwork.Description = v1_fieldworkorderfieldwork.Description;
                fieldworkorderfieldwork.Notes = v1_fieldworkorderfieldwork.Notes;
                fieldworkorderfieldwork.FieldWorkType = v1_fieldworkorderfieldwork.FieldWorkType;

                // Set again after the load because a missed load clears the id to Guid.Empty; with
                // the received id in place, Save inserts the row under that id.
                fieldworkorderfieldwork.FieldWorkOrderFieldWorkID = v1_fieldworkorderfieldwork.FieldWorkOrderFieldWorkID;
                // The deleted flag comes from the revision envelope, not from the JSON payload.
                fieldworkorderfieldwork.Deleted = revision.Deleted;
                Revision rev = revision.ToDatabaseRevision(v1_fieldworkorderfieldwork.FieldWorkOrderFieldWorkID, fieldworkorderfieldwork);
                // Save(Revision) skips NewRevision, so applying a received change does not create
                // another revision.
                fieldworkorderfieldwork.Save(rev);

                retval.Success = true;
            }
            catch (Exception ex)
            {
                // The full exception text goes into ErrorMessage; this overload does not log it.
                retval.Success = false; retval.ErrorMessage = "Obj_FieldWorkOrderFieldWork_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return retval;
        }

        /// <summary>
        /// Batched path: only adds items to FastUpdates, which the caller must write later.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult retval = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_FieldWorkOrderFieldWork_V1 v1_fieldworkorderfieldwork = JsonConvert.DeserializeObject<Obj_FieldWorkOrderFieldWork_V1>(revision.ObjectData);
                FieldWorkOrderFieldWork_FastUpdate fieldworkorderfieldwork = new FieldWorkOrderFieldWork_FastUpdate();
                fieldworkorderfieldwork.FieldWorkOrderID = v1_fieldworkorderfieldwork.FieldWorkOrderID;
                fieldworkorderfieldwork.Description = v1_fieldworkorderfieldwork.Description;
                fieldworkorderfieldwork.Notes = v1_fieldworkorderfieldwork.Notes;
                fieldworkorderfieldwork.FieldWorkType = v1_fieldworkorderfieldwork.FieldWorkType;
                
                
                fieldworkorderfieldwork.FieldWorkOrderFieldWorkID = v1_fieldworkorderfieldwork.FieldWorkOrderFieldWorkID;
                // As in the direct path, the deleted flag comes from the revision envelope.
                fieldworkorderfieldwork.Deleted = revision.Deleted;
                Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(v1_fieldworkorderfieldwork.FieldWorkOrderFieldWorkID, fieldworkorderfieldwork.TableName);
                // The row is added before its revision; if deserialization or revision building
                // throws, nothing is added.
                FastUpdates.Add(fieldworkorderfieldwork);
                FastUpdates.Add(rev);

                retval.Success = true;
            }
            catch (Exception ex)
            {
                retval.Success = false; retval.ErrorMessage = "Obj_FieldWorkOrderFieldWork_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                // Unlike the direct path, this overload also logs the error.
                logger.LogError(ex.ToString());
            }
            return retval;
        }
    }
}
