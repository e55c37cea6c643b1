/*
 * Converts notifications between the local row class and the version 1 sync object, in both
 * directions. For outgoing sync, the IObj_Sync subclass loads the row named by a revision and
 * copies its fields, sending only the ID when the row or the revision is deleted. For incoming
 * revisions, the factory registered under the received name passes the revision to the V1 factory.
 * That factory deserializes the JSON and either saves the row at once or queues a fast-update row
 * and its revision for a later batch.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("farmcontactnotifications")]
    public class FarmContactNotification_Sync : IObj_Sync
    {
        /// <summary>
        /// Sets the names and version 1 used to register this type for outgoing sync.
        /// </summary>
        public FarmContactNotification_Sync()
        {
            ObjectName = "farmcontactnotification";
            ObjectNamePlural = "farmcontactnotifications";
            LatestVersion = 1;
        }

        /// <summary>
        /// Loads the row named by the revision, then sets the ID again, because Load clears it when
        /// no row is found. The outgoing object therefore always carries the revision's row ID.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            FarmContactNotification t = new FarmContactNotification(revision.DBInfo, revision.RowID);
            t.FarmContactNotificationID = revision.RowID;
            return ToSyncObject(t, revision);
        }

        /// <summary>
        /// Returns null if building the object throws, because the catch swallows the error. For a
        /// deleted row or revision, only the ID is filled and the other fields keep the sync
        /// object's defaults.
        /// </summary>
        public object ToSyncObject(FarmContactNotification farmcontactnotification, Revision revision)
        {
            object o = null;

            try
            {
                CropRecordsPCL.Sync.Obj_FarmContactNotification_V1 obj = new CropRecordsPCL.Sync.Obj_FarmContactNotification_V1();
                obj.FarmContactNotificationID = farmcontactnotification.FarmContactNotificationID;

                // Both flags must be false. For example, a live row sent with a deleted revision
                // still goes out with only its ID.
                if ((farmcontactnotification.Deleted == false) && (revision.Deleted == false))
                {
                    obj.FarmContactID = farmcontactnotification.FarmContactID;
                    obj.Viewed = farmcontactnotification.Viewed;
                    obj.Description = farmcontactnotification.Description;
                    obj.RefRowID = farmcontactnotification.RefRowID;
                    obj.NotificationType = farmcontactnotification.NotificationType;
                    obj.NotificationDate = farmcontactnotification.NotificationDate;
                    obj.NotificationPriority = farmcontactnotification.NotificationPriority;
                    obj.EditedByFarmContactID = farmcontactnotification.EditedByFarmContactID;
                }

                o = obj;
            }
            catch
            { }

            return o;
        }
    }

    /// <summary>
    /// Entry point for received objects named farmcontactnotification. It always uses the V1
    /// factory's batched path.
    /// </summary>
    [Attribute_SyncObjectName_Received("farmcontactnotification")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_FarmContactNotification_Factory : IObj_Factory
    {
        private Obj_FarmContactNotification_V1_Factory Obj_FarmContactNotification_V1_Factory;

        public Obj_FarmContactNotification_Factory(Obj_FarmContactNotification_V1_Factory obj_FarmContactNotification_V1_Factory)
        {
            Obj_FarmContactNotification_V1_Factory = obj_FarmContactNotification_V1_Factory;
        }

        /// <summary>
        /// Passes the list by reference so the V1 factory appends to the caller's batch.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_FarmContactNotification_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }



    /// <summary>
    /// Applies a received V1 notification in one of two ways: an immediate save, or a batched form
    /// that only queues work.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    class Obj_FarmContactNotification_V1_Factory
    {
        /// <summary>
        /// Builds the row from any stored copy, overwrites every field from the JSON, and saves it
        /// with the converted database revision instead of a new local one. Any exception,
        /// including a deserialization failure, comes back as a failed result carrying the
        /// exception text.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult returnresult = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_FarmContactNotification_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FarmContactNotification_V1>(revision.ObjectData);

                FarmContactNotification farmcontactnotification = new FarmContactNotification(revision.DBInfo, obj.FarmContactNotificationID);
                
                farmcontactnotification.FarmContactNotificationID = obj.FarmContactNotificationID;
                farmcontactnotification.FarmContactID = obj.FarmContactID;
                farmcontactnotification.Viewed = obj.Viewed;
                farmcontactnotification.Description = obj.Description;
                farmcontactnotification.RefRowID = obj.RefRowID;
                farmcontactnotification.NotificationType = obj.NotificationType;
                // SpecifyKind only relabels the deserialized value as UTC without shifting it, so
                // a time sent as 14:00 is stored as 14:00 UTC ticks.
                farmcontactnotification.NotificationDate = DateTime.SpecifyKind(obj.NotificationDate, DateTimeKind.Utc);
                farmcontactnotification.NotificationPriority = obj.NotificationPriority;
                farmcontactnotification.EditedByFarmContactID = obj.EditedByFarmContactID;
                // Deletion is taken from the revision, not from the JSON object.
                farmcontactnotification.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(obj.FarmContactNotificationID, farmcontactnotification);
                farmcontactnotification.Save(databaseRevision);

                returnresult.Success = true;
            }
            catch (Exception ex)
            {
                returnresult.Success = false;
                returnresult.ErrorMessage = "Obj_FarmContactNotification_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return returnresult;
        }

        /// <summary>
        /// Writes nothing itself. It queues the row and then its revision onto FastUpdates for a
        /// later batch, and reports success once both are added.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult returnresult = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_FarmContactNotification_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FarmContactNotification_V1>(revision.ObjectData);

                FarmContactNotification_FastUpdate farmcontactnotification = new FarmContactNotification_FastUpdate();

                farmcontactnotification.FarmContactNotificationID = obj.FarmContactNotificationID;
                farmcontactnotification.FarmContactID = obj.FarmContactID;
                farmcontactnotification.Viewed = obj.Viewed;
                farmcontactnotification.Description = obj.Description;
                farmcontactnotification.RefRowID = obj.RefRowID;
                farmcontactnotification.NotificationType = obj.NotificationType;
                farmcontactnotification.NotificationDate = DateTime.SpecifyKind(obj.NotificationDate, DateTimeKind.Utc);
                farmcontactnotification.NotificationPriority = obj.NotificationPriority;
                farmcontactnotification.EditedByFarmContactID = obj.EditedByFarmContactID;
                farmcontactnotification.Deleted = revision.Deleted;

                // Uses the row's TableName, so the revision refers to farmcontactnotifications.
                Revision_FastUpdate databaseRevisionFast = revision.ToDatabaseRevisionFast(obj.FarmContactNotificationID, farmcontactnotification.TableName);
                
                // The row is added before its revision, so each pair sits next to each other in
                // the batch.
                FastUpdates.Add(farmcontactnotification);
                FastUpdates.Add(databaseRevisionFast);

                returnresult.Success = true;
            }
            catch (Exception ex)
            {
                returnresult.Success = false;
                returnresult.ErrorMessage = "Obj_FarmContactNotification_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return returnresult;
        }
    }
}
