/*
 * Applies synced prescription operation type revisions to the client database. The outer factory
 * is registered for the received sync object name, reads the revision's ObjectVersion and hands
 * the revision to the V1 or V2 factory. Each of those deserializes the JSON payload into its own
 * DTO shape, copies fields onto a row object, and then either saves it immediately or queues it
 * for a batch write. An exception never escapes a version factory: it is caught and reported
 * through a ProcessRevisionResult with Success false and the exception text.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("prescriptionoperationtype")]
    [SRDISingleton]
    internal class Obj_PrescriptionOperationType_Factory : IObj_Factory
    {
        /// <summary>
        /// Both version factories arrive through the constructor, so the dispatcher holds no state
        /// beyond these two references.
        /// </summary>
        Obj_PrescriptionOperationType_V1_Factory Factory_V1;
        Obj_PrescriptionOperationType_V2_Factory Factory_V2;

        public Obj_PrescriptionOperationType_Factory(Obj_PrescriptionOperationType_V1_Factory obj_PrescriptionOperationType_V1_Factory, Obj_PrescriptionOperationType_V2_Factory obj_PrescriptionOperationType_V2_Factory)
        {
            this.Factory_V1 = obj_PrescriptionOperationType_V1_Factory;
            this.Factory_V2 = obj_PrescriptionOperationType_V2_Factory;
        }

        /// <summary>
        /// Only the batch overload exists here, so every received revision takes the queued
        /// FastUpdates path rather than an immediate Save. An ObjectVersion of exactly 1 goes to
        /// V1, and any other value, such as 2, 0 or 3, is parsed with the V2 shape.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return Factory_V1.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return Factory_V2.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }


    [SRDISingleton]
    internal class Obj_PrescriptionOperationType_V1_Factory
    {
        /// <summary>
        /// Immediate-save path: it builds the row for the payload's RowID, then saves it together
        /// with the database revision derived from that same RowID.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult returnObj = new ProcessRevisionResult();
            try
            {
                Obj_PrescriptionOperationType_V1 prescriptionOperationTypeObjPrescription = JsonConvert.DeserializeObject<Obj_PrescriptionOperationType_V1>(revision.ObjectData);
                var prescriptionOperationType = new PrescriptionOperationType(revision.DBInfo, prescriptionOperationTypeObjPrescription.RowID);
                // For a deletion only the RowID and the Deleted flag are carried over, and Name
                // and Enabled stay as the row object holds them.
                if (revision.Deleted == false)
                {
                    prescriptionOperationType.Name = prescriptionOperationTypeObjPrescription.Name;
                    prescriptionOperationType.Enabled = prescriptionOperationTypeObjPrescription.Enabled;
                }
                prescriptionOperationType.Deleted = revision.Deleted;
                // The revision record is built from the populated row object, so the fields must
                // be assigned before this call.
                Revision databaseRevision = revision.ToDatabaseRevision(prescriptionOperationTypeObjPrescription.RowID, prescriptionOperationType);
                prescriptionOperationType.Save(databaseRevision);
                returnObj.Success = true;
            }
            catch (Exception ex)
            { 
                returnObj.Success = false;
                returnObj.ErrorMessage = "Obj_PrescriptionOperationType_V1_Factory.ProcessRevision Failed: "+ex.ToString();
            }
            return returnObj;
        }

        /// <summary>
        /// Batch path: nothing is written here. The row update and its revision record are appended
        /// to the caller's FastUpdates list for a later bulk write.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult returnObj = new ProcessRevisionResult();
            try
            {
                Obj_PrescriptionOperationType_V1 prescriptionOperationTypeObjPrescription = JsonConvert.DeserializeObject<Obj_PrescriptionOperationType_V1>(revision.ObjectData);
                var prescriptionOperationType = new PrescriptionOperationType_FastUpdate();
                prescriptionOperationType.PrescriptionOperationTypeId = prescriptionOperationTypeObjPrescription.RowID;
                if (revision.Deleted == false)
                {
                    prescriptionOperationType.Name = prescriptionOperationTypeObjPrescription.Name;
                    prescriptionOperationType.Enabled = prescriptionOperationTypeObjPrescription.Enabled;
                }
                prescriptionOperationType.Deleted = revision.Deleted;
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(prescriptionOperationTypeObjPrescription.RowID, prescriptionOperationType.TableName);

                // The row goes into the list before its revision record, so a caller that consumes
                // the list in order writes the data before the revision that describes it. If
                // deserialization or mapping throws, neither entry is added.
                FastUpdates.Add(prescriptionOperationType);
                FastUpdates.Add(databaseRevision);
                returnObj.Success = true;
            }
            catch (Exception ex)
            {
                returnObj.Success = false;
                returnObj.ErrorMessage = "Obj_PrescriptionOperationType_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return returnObj;
        }
    }

    [SRDISingleton]
    internal class Obj_PrescriptionOperationType_V2_Factory
    {
        /// <summary>
        /// Same flow as the V1 factory, except that the V2 payload also carries SortOrder and a
        /// payload that deserializes to null is checked for explicitly.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult returnObj = new ProcessRevisionResult();
            try
            {
                Obj_PrescriptionOperationType_V2 prescriptionOperationTypeObjPrescription = JsonConvert.DeserializeObject<Obj_PrescriptionOperationType_V2>(revision.ObjectData);

                // JsonConvert returns null for a null-literal payload. Throwing here turns that
                // into a failed result with a readable message instead of a null reference further
                // down.
                if (prescriptionOperationTypeObjPrescription == null) // could not deserialize the object!
                {
                    throw new ArgumentNullException("prescriptionOperationTypeObjPrescription", "Deserialized PrescriptionOperaitonType DTO is null.");
                }

                var prescriptionOperationType = new PrescriptionOperationType(revision.DBInfo, prescriptionOperationTypeObjPrescription.RowID);
                if (revision.Deleted == false)
                {
                    prescriptionOperationType.Name = prescriptionOperationTypeObjPrescription.Name;
                    prescriptionOperationType.Enabled = prescriptionOperationTypeObjPrescription.Enabled;
                    prescriptionOperationType.SortOrder = prescriptionOperationTypeObjPrescription.SortOrder;
                }
                prescriptionOperationType.Deleted = revision.Deleted;
                Revision databaseRevision = revision.ToDatabaseRevision(prescriptionOperationTypeObjPrescription.RowID, prescriptionOperationType);
                prescriptionOperationType.Save(databaseRevision);
                returnObj.Success = true;
            }
            catch (Exception ex)
            {
                returnObj.Success = false;
                returnObj.ErrorMessage = "Obj_PrescriptionOperationType_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return returnObj;
        }

        /// <summary>
        /// Batch counterpart of the method above. The handling of deleted and undeleted revisions
        /// and the order of the two queued entries match the V1 batch path, with SortOrder added.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult returnObj = new ProcessRevisionResult();
            try
            {
                Obj_PrescriptionOperationType_V2 prescriptionOperationTypeObjPrescription = JsonConvert.DeserializeObject<Obj_PrescriptionOperationType_V2>(revision.ObjectData);
                if (prescriptionOperationTypeObjPrescription == null) // could not deserialize the object!
                {
                    throw new ArgumentNullException("prescriptionOperationTypeObjPrescription", "Deserialized PrescriptionOperaitonType DTO is null.");
                }
                var prescriptionOperationType = new PrescriptionOperationType_FastUpdate();
                prescriptionOperationType.PrescriptionOperationTypeId = prescriptionOperationTypeObjPrescription.RowID;
                if (revision.Deleted == false)
                {
                    prescriptionOperationType.Name = prescriptionOperationTypeObjPrescription.Name;
                    prescriptionOperationType.Enabled = prescriptionOperationTypeObjPrescription.Enabled;
                    prescriptionOperationType.SortOrder = prescriptionOperationTypeObjPrescription.SortOrder;
                }
                prescriptionOperationType.Deleted = revision.Deleted;
                // TableName comes from the fast-update row, so the revision record names the same
                // table that the row update targets.
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(prescriptionOperationTypeObjPrescription.RowID, prescriptionOperationType.TableName);

                FastUpdates.Add(prescriptionOperationType);
                FastUpdates.Add(databaseRevision);
                returnObj.Success = true;
            }
            catch (Exception ex)
            {
                returnObj.Success = false;
                returnObj.ErrorMessage = "Obj_PrescriptionOperationType_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return returnObj;
        }
    }
}
