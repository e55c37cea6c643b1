/*
 * Applies a received version 1 fieldoperationfieldwork revision, either immediately or by queueing
 * it. Both overloads parse revision.ObjectData as JSON into Obj_FieldOperationFieldWork_V1 and
 * copy its fields, taking Deleted from the revision rather than from the payload. The first saves
 * through FieldOperationFieldWork; the second appends a FieldOperationFieldWork_FastUpdate and its
 * revision to a list for a later batch write. Any exception becomes a ProcessRevisionResult with
 * Success false and the exception text instead of propagating.
 */
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_FieldOperationFieldWork_V1_Factory
    {
        #region ProcessRevision
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FieldOperationFieldWork_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FieldOperationFieldWork_V1>(revision.ObjectData);

                // Loads any existing row first; when none exists Load clears the object, which is
                // why the ID is assigned again below before saving.
                FieldOperationFieldWork fieldoperationfieldwork = new FieldOperationFieldWork(revision.DBInfo, obj.FieldOperationFieldWorkID);
                fieldoperationfieldwork.FieldOperationID = obj.FieldOperationID;
                fieldoperationfieldwork.Notes = obj.Notes;
                fieldoperationfieldwork.FieldOperationFieldWorkID = obj.FieldOperationFieldWorkID;
                fieldoperationfieldwork.FieldWorkOrderFieldWorkID = obj.FieldWorkOrderFieldWorkID;
                fieldoperationfieldwork.FieldWorkType = obj.FieldWorkType;
                fieldoperationfieldwork.Deleted = revision.Deleted;

                // The revision record is built from the filled object, and Save(Revision) then
                // writes without recording another local revision.
                Revision existingRevision = revision.ToDatabaseRevision(obj.FieldOperationFieldWorkID, fieldoperationfieldwork);

                fieldoperationfieldwork.Save(existingRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {

                result.Success = false;
                // The full exception text, stack trace included, is carried back in the message.
                result.ErrorMessage = "Obj_FieldOperationFieldWork_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
        #endregion

        #region ProcessRevision
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FieldOperationFieldWork_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FieldOperationFieldWork_V1>(revision.ObjectData);

                // No database read happens on this path; the fast row holds only the received
                // values.
                FieldOperationFieldWork_FastUpdate fieldoperationfieldwork = new FieldOperationFieldWork_FastUpdate();
                fieldoperationfieldwork.FieldOperationID = obj.FieldOperationID;
                fieldoperationfieldwork.Notes = obj.Notes;
                fieldoperationfieldwork.FieldOperationFieldWorkID = obj.FieldOperationFieldWorkID;
                fieldoperationfieldwork.FieldWorkOrderFieldWorkID = obj.FieldWorkOrderFieldWorkID;
                fieldoperationfieldwork.FieldWorkType = obj.FieldWorkType;
                fieldoperationfieldwork.Deleted = revision.Deleted;

                Revision_FastUpdate existingRevision = revision.ToDatabaseRevisionFast(obj.FieldOperationFieldWorkID, fieldoperationfieldwork.TableName);

                // The row goes in before its revision, so the batch list holds them in that order.
                FastUpdates.Add(fieldoperationfieldwork);
                FastUpdates.Add(existingRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {

                result.Success = false;
                result.ErrorMessage = "Obj_FieldOperationFieldWork_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
        #endregion
    }
}
