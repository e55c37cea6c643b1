/*
 * Applies received ground-truth revisions to the local database. The outer factory forwards each
 * call to the V1 factory's batched path. The V1 factory parses the revision's JSON into an
 * Obj_FieldOperationGroundTruthData_V1 and either saves it at once through
 * FieldOperationGroundTruthData or queues a FieldOperationGroundTruthData_FastUpdate together with
 * a database revision for the caller to write. Both paths report errors through
 * ProcessRevisionResult instead of throwing.
 */
using CropRecordsClientDB.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;


namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldoperationgroundtruthdata")]
    [SRDISingleton]
    class Obj_FieldOperationGroundTruthData_Factory : IObj_Factory
    {
        private readonly Obj_FieldOperationGroundTruthData_V1_Factory _obj_FieldOperationGroundTruthData_V1_Factory;

        public Obj_FieldOperationGroundTruthData_Factory(Obj_FieldOperationGroundTruthData_V1_Factory obj_FieldOperationGroundTruthData_V1_Factory)
        {
            _obj_FieldOperationGroundTruthData_V1_Factory = obj_FieldOperationGroundTruthData_V1_Factory;
        }

        /// <summary>
        /// Returns the V1 factory's result unchanged; FastUpdates is passed by ref and grows by the
        /// entries the V1 factory adds.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_FieldOperationGroundTruthData_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_FieldOperationGroundTruthData_V1_Factory
    {
        /// <summary>
        /// Immediate path: constructing with the incoming ID loads any existing row, then the JSON
        /// overwrites every field. Save(dbrevision) goes through SaveObject(false), so the row is
        /// updated or inserted without creating a local revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            var retVal = new ProcessRevisionResult();
            try
            {
                //get the json object
                var FieldOperationGroundTruthDataSV = JsonConvert.DeserializeObject<Obj_FieldOperationGroundTruthData_V1>(revision.ObjectData);

                var fieldOperationGroundTruthData = new FieldOperationGroundTruthData(revision.DBInfo, FieldOperationGroundTruthDataSV.FieldOperationID);
                // Set again because the constructor's Load clears the ID when no row exists;
                // without this, SaveObject would insert under a newly generated Guid.
                fieldOperationGroundTruthData.FieldOperationID = FieldOperationGroundTruthDataSV.FieldOperationID;
                fieldOperationGroundTruthData.SelectedMapFileSyncTopicHistoryID= FieldOperationGroundTruthDataSV.SelectedMapFileSyncTopicHistoryID;
                fieldOperationGroundTruthData.SelectedMap = FieldOperationGroundTruthDataSV.SelectedMap;
                fieldOperationGroundTruthData.PercentCorrect = FieldOperationGroundTruthDataSV.PercentCorrect;
                // The deleted state comes from the revision, not from the JSON payload.
                fieldOperationGroundTruthData.Deleted = revision.Deleted;


                var dbrevision = revision.ToDatabaseRevision(FieldOperationGroundTruthDataSV.FieldOperationID, fieldOperationGroundTruthData);

                fieldOperationGroundTruthData.Save(dbrevision);

                retVal.Success = true;
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so callers must check Success; the message
                // carries the full exception text.
                retVal.Success = false;
                retVal.ErrorMessage = "Obj_FieldOperationGroundTruthData_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return retVal;
        }




        /// <summary>
        /// Batched path: nothing is written here. The row and its database revision are appended
        /// for the caller to execute later, for example through FastInsert2.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var retVal = new ProcessRevisionResult();
            try
            {

                //get the json object
                var FieldOperationGroundTruthDataSV = JsonConvert.DeserializeObject<Obj_FieldOperationGroundTruthData_V1>(revision.ObjectData);

                var fieldOperationGroundTruthData = new FieldOperationGroundTruthData_FastUpdate();
                fieldOperationGroundTruthData.FieldOperationID = FieldOperationGroundTruthDataSV.FieldOperationID;
                fieldOperationGroundTruthData.SelectedMapFileSyncTopicHistoryID = FieldOperationGroundTruthDataSV.SelectedMapFileSyncTopicHistoryID;
                fieldOperationGroundTruthData.SelectedMap = FieldOperationGroundTruthDataSV.SelectedMap;
                fieldOperationGroundTruthData.PercentCorrect = FieldOperationGroundTruthDataSV.PercentCorrect;
                fieldOperationGroundTruthData.Deleted = revision.Deleted;

                // Unlike the immediate path, the revision is built from the key and table name
                // only.
                var dbrevision = revision.ToDatabaseRevisionFast(FieldOperationGroundTruthDataSV.FieldOperationID, fieldOperationGroundTruthData.TableName);


                // The row is added before its revision, and both go into the same list as
                // IBaseRow_FastUpdate entries.
                FastUpdates.Add(fieldOperationGroundTruthData);
                FastUpdates.Add(dbrevision);



                retVal.Success = true;
            }
            catch (Exception ex)
            {
                retVal.Success = false;
                retVal.ErrorMessage = "Obj_FieldOperationGroundTruthData_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return retVal;
        }


    }
}
