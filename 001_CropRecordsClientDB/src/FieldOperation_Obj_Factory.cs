/*
 * Applies field-operation revisions received during sync to the local database.
 * Obj_FieldOperation_Factory is registered for the received object name "fieldoperation" and
 * receives both versioned factories through its constructor. It routes each revision by
 * revision.ObjectVersion: 1 goes to the V1 factory and every other value to V2. Each versioned
 * factory deserializes the JSON payload into its sync model and copies the fields onto one of two
 * targets. One is a FieldOperation saved together with a database revision; the other is a
 * FieldOperation_FastUpdate queued with its revision record in a list the caller supplies.
 * Failures do not throw out of ProcessRevision; they come back as Success false with the exception
 * text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard;

namespace CropRecordsClientDB
{

    [Attribute_SyncObjectName_Received("fieldoperation")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_FieldOperation_Factory : IObj_Factory   
    {
        /// <summary>
        /// The two versioned factories, set once in the constructor and read on every call to
        /// ProcessRevision.
        /// </summary>
        Obj_FieldOperation_V1_Factory ObjFactoryV1;
        Obj_FieldOperation_V2_Factory ObjFactoryV2;

        public Obj_FieldOperation_Factory(Obj_FieldOperation_V1_Factory obj_FieldOperation_V1_Factory, Obj_FieldOperation_V2_Factory obj_FieldOperation_V2_Factory)
        {
            this.ObjFactoryV1 = obj_FieldOperation_V1_Factory;
            this.ObjFactoryV2 = obj_FieldOperation_V2_Factory;
        }

        /// <summary>
        /// Only the FastUpdates overloads are called from here, so revisions arriving through this
        /// entry point are queued rather than saved directly. An ObjectVersion of 0, 3, or anything
        /// other than 1 is read as a V2 payload.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return ObjFactoryV1.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return ObjFactoryV2.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }


    [CropRecordsPCL.SRDISingleton]
    internal class Obj_FieldOperation_V1_Factory
    {

        /// <summary>
        /// Direct-save path. It builds a FieldOperation from DBInfo and the payload ID, overwrites
        /// its fields from the payload, and saves it with a revision from ToDatabaseRevision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_FieldOperation_V1 fo = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldOperation_V1>(revision.ObjectData);

                FieldOperation fieldOperation = new FieldOperation(revision.DBInfo, fo.FieldOperationID);

                double Acres = 0;
                // V1 parses Acres with the current culture's number format. When the text does not
                // parse (null, empty or not a number), Acres keeps the value the FieldOperation
                // already had.
                if (double.TryParse(fo.Acres, out Acres))
                {
                    fieldOperation.Acres = Acres;
                }
                // SpecifyKind only relabels the DateTime as UTC and does not shift the clock
                // value, so a deserialized 08:00 stays 08:00.
                fieldOperation.StartTimeStamp = System.DateTime.SpecifyKind(fo.StartTimeStamp, DateTimeKind.Utc);
                fieldOperation.EndTimeStamp = System.DateTime.SpecifyKind(fo.EndTimeStamp, DateTimeKind.Utc);
                fieldOperation.CropPlantingID = fo.CropPlantingID;
                fieldOperation.Notes = fo.Notes;
                fieldOperation.FieldOperationID = fo.FieldOperationID;
                fieldOperation.FarmContactID = fo.FarmContactID;
                fieldOperation.FieldWorkOrderID = fo.FieldWorkOrderID;

                fieldOperation.FieldID = fo.FieldID;
                fieldOperation.FieldRegionID = fo.FieldRegionID;

                // The soft-delete flag comes from the revision, not from the payload.
                fieldOperation.Deleted = revision.Deleted;
                // The revision record is built from the payload ID and the filled-in object, and
                // Save receives it together with the row.
                Revision dbRevision = revision.ToDatabaseRevision(fo.FieldOperationID, fieldOperation);

                fieldOperation.Save(dbRevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_FieldOperation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return processRevisionResult;
        }


        /// <summary>
        /// Fast path, with no database read: it fills a new FieldOperation_FastUpdate and appends
        /// it, followed by its Revision_FastUpdate, to FastUpdates. The caller owns that list, and
        /// this method only appends to it. Because the two Add calls come last, an exception
        /// earlier in the method leaves the list unchanged.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_FieldOperation_V1 fo = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldOperation_V1>(revision.ObjectData);

                FieldOperation_FastUpdate fieldOperation_FastUpdate = new FieldOperation_FastUpdate();

                double Acres = 0;
                if (double.TryParse(fo.Acres, out Acres))
                {
                    // Nothing is loaded here, so on a parse failure Acres keeps the FastUpdate
                    // object's own default instead of the stored row's value.
                    fieldOperation_FastUpdate.Acres = Acres;
                }
                fieldOperation_FastUpdate.StartTimeStamp = System.DateTime.SpecifyKind(fo.StartTimeStamp, DateTimeKind.Utc);
                fieldOperation_FastUpdate.EndTimeStamp = System.DateTime.SpecifyKind(fo.EndTimeStamp, DateTimeKind.Utc);
                fieldOperation_FastUpdate.CropPlantingID = fo.CropPlantingID;
                fieldOperation_FastUpdate.Notes = fo.Notes;
                fieldOperation_FastUpdate.FieldOperationID = fo.FieldOperationID;
                fieldOperation_FastUpdate.FarmContactID = fo.FarmContactID;
                fieldOperation_FastUpdate.FieldWorkOrderID = fo.FieldWorkOrderID;

                fieldOperation_FastUpdate.FieldID = fo.FieldID;
                fieldOperation_FastUpdate.FieldRegionID = fo.FieldRegionID;

                fieldOperation_FastUpdate.Deleted = revision.Deleted;
                // The revision record is keyed by the operation ID and the fast-update row's
                // TableName.
                Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(fo.FieldOperationID, fieldOperation_FastUpdate.TableName);

                // The row is appended before its revision record, and both go into the same list.
                FastUpdates.Add(fieldOperation_FastUpdate);
                FastUpdates.Add(dbRevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_FieldOperation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return processRevisionResult;
        }

    }




    [CropRecordsPCL.SRDISingleton]
    internal class Obj_FieldOperation_V2_Factory
    {

        /// <summary>
        /// Same as the V1 direct-save path, plus FieldOperationSubType.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_FieldOperation_V2 fo = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldOperation_V2>(revision.ObjectData);

                FieldOperation fieldOperation = new FieldOperation(revision.DBInfo, fo.FieldOperationID);

                double Acres = 0;
                // Parsing uses InvariantCulture, so "12.5" means twelve and a half on any machine,
                // matching the "0.##" invariant text that FieldOperation_Sync writes.
                // NumberStyles.Float rejects thousands separators, so "1,200" fails and Acres is
                // left unchanged.
                if (double.TryParse(fo.Acres, NumberStyles.Float, CultureInfo.InvariantCulture, out Acres))
                {
                    fieldOperation.Acres = Acres;
                }
                fieldOperation.StartTimeStamp = System.DateTime.SpecifyKind(fo.StartTimeStamp, DateTimeKind.Utc);
                fieldOperation.EndTimeStamp = System.DateTime.SpecifyKind(fo.EndTimeStamp, DateTimeKind.Utc);
                fieldOperation.CropPlantingID = fo.CropPlantingID;
                fieldOperation.Notes = fo.Notes;
                fieldOperation.FieldOperationID = fo.FieldOperationID;
                fieldOperation.FarmContactID = fo.FarmContactID;
                fieldOperation.FieldWorkOrderID = fo.FieldWorkOrderID;

                fieldOperation.FieldID = fo.FieldID;
                fieldOperation.FieldRegionID = fo.FieldRegionID;

                // This is the only field V2 maps that V1 does not.
                fieldOperation.FieldOperationSubType = fo.FieldOperationSubType;

                fieldOperation.Deleted = revision.Deleted;
                Revision dbRevision = revision.ToDatabaseRevision(fo.FieldOperationID, fieldOperation);

                fieldOperation.Save(dbRevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_FieldOperation_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return processRevisionResult;
        }


        /// <summary>
        /// Same as the V1 fast path, with invariant-culture parsing of Acres and the added
        /// FieldOperationSubType.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_FieldOperation_V2 fo = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldOperation_V2>(revision.ObjectData);

                FieldOperation_FastUpdate fieldOperation = new FieldOperation_FastUpdate();

                double Acres = 0;
                if (double.TryParse(fo.Acres, NumberStyles.Float, CultureInfo.InvariantCulture, out Acres))
                {
                    fieldOperation.Acres = Acres;
                }
                fieldOperation.StartTimeStamp = System.DateTime.SpecifyKind(fo.StartTimeStamp, DateTimeKind.Utc);
                fieldOperation.EndTimeStamp = System.DateTime.SpecifyKind(fo.EndTimeStamp, DateTimeKind.Utc);
                fieldOperation.CropPlantingID = fo.CropPlantingID;
                fieldOperation.Notes = fo.Notes;
                fieldOperation.FieldOperationID = fo.FieldOperationID;
                fieldOperation.FarmContactID = fo.FarmContactID;
                fieldOperation.FieldWorkOrderID = fo.FieldWorkOrderID;

                fieldOperation.FieldID = fo.FieldID;
                fieldOperation.FieldRegionID = fo.FieldRegionID;

                fieldOperation.FieldOperationSubType = fo.FieldOperationSubType;

                fieldOperation.Deleted = revision.Deleted;
                // As in V1, the revision is keyed by the operation ID and the fast-update row's
                // TableName.
                Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(fo.FieldOperationID, fieldOperation.TableName);

                // Appends the row, then its revision record; an exception earlier in the method
                // leaves FastUpdates untouched.
                FastUpdates.Add(fieldOperation);
                FastUpdates.Add(dbRevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_FieldOperation_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return processRevisionResult;
        }


    }

}
