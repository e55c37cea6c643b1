using CropRecordsPCL.Models;


namespace CropRecordsClientDB
{
    // CropHealthObservationDetail
    #region CropHealthObservationDetail
    public static class CropHealthObservationDetail_Manager
    {
        /// <summary>
        /// Write access is decided by the CropPlanting that is loaded using this row's
        /// WeedObservationID, so the contact must be able to write that planting.
        /// </summary>
        public static bool UserHasWriteAccess(this CropHealthObservationDetail crophealthobservationdetail, Contact contact)
        {
            CropPlanting cp = new CropPlanting(crophealthobservationdetail.DBInfo, crophealthobservationdetail.WeedObservationID);
            return cp.UserHasWriteAccess(contact);
        }
    }


    /// <summary>
    /// Handles "crophealthobservationdetail" revisions; all versions go to the V1 processor.
    /// </summary>
    [Attribute_SyncObjectName_Received("crophealthobservationdetail")]
    internal class Obj_CropHealthObservationDetail_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_CropHealthObservationDetail_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    #endregion
    // DiseaseObservationDetail
    #region DiseaseObservationDetail
    public static class DiseaseObservationDetail_Manager
    {
        /// <summary>
        /// Same rule as the other observation details: the CropPlanting keyed by WeedObservationID
        /// decides access.
        /// </summary>
        public static bool UserHasWriteAccess(this DiseaseObservationDetail diseaseobservationdetail, Contact contact)
        {
            CropPlanting cp = new CropPlanting(diseaseobservationdetail.DBInfo, diseaseobservationdetail.WeedObservationID);
            return cp.UserHasWriteAccess(contact);
        }
    }


    /// <summary>
    /// Handles "diseaseobservationdetail" revisions with the V1 processor only.
    /// </summary>
    [Attribute_SyncObjectName_Received("diseaseobservationdetail")]
    internal class Obj_DiseaseObservationDetail_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_DiseaseObservationDetail_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    #endregion
    // InsectObservationDetail
    #region InsectObservationDetail
    public static class InsectObservationDetail_Manager
    {
        /// <summary>
        /// Access follows the CropPlanting loaded from WeedObservationID.
        /// </summary>
        public static bool UserHasWriteAccess(this InsectObservationDetail insectobservationdetail, Contact contact)
        {
            CropPlanting cp = new CropPlanting(insectobservationdetail.DBInfo, insectobservationdetail.WeedObservationID);
            return cp.UserHasWriteAccess(contact);
        }
    }

    /// <summary>
    /// This handler sits in the InsectObservationDetail region but is registered for
    /// "weedobservationcropstage"; the sync name, not the region, decides which revisions reach it.
    /// </summary>
    [Attribute_SyncObjectName_Received("weedobservationcropstage")]
    internal class Obj_WeedObservationCropStage_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_WeedObservationCropStage_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    #endregion
    // WeedObservationCropStage
    #region WeedObservationCropStage
    public static class WeedObservationCropStage_Manager
    {
        /// <summary>
        /// Access follows the CropPlanting loaded from WeedObservationID.
        /// </summary>
        public static bool UserHasWriteAccess(this WeedObservationCropStage weedobservationcropstage, Contact contact)
        {
            CropPlanting cp = new CropPlanting(weedobservationcropstage.DBInfo, weedobservationcropstage.WeedObservationID);
            return cp.UserHasWriteAccess(contact);
        }
    }

    /// <summary>
    /// Registered for "weedobservationdetail" even though it sits in the WeedObservationCropStage
    /// region.
    /// </summary>
    [Attribute_SyncObjectName_Received("weedobservationdetail")]
    internal class Obj_WeedObservationDetail_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_WeedObservationDetail_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    #endregion
    // WeedObservationDetail
    #region WeedObservationDetail
    public static class WeedObservationDetail_Manager
    {
        /// <summary>
        /// Access follows the CropPlanting loaded from WeedObservationID.
        /// </summary>
        public static bool UserHasWriteAccess(this WeedObservationDetail weedobservationdetail, Contact contact)
        {
            CropPlanting cp = new CropPlanting(weedobservationdetail.DBInfo, weedobservationdetail.WeedObservationID);
            return cp.UserHasWriteAccess(contact);
        }
    }
    #endregion
    // WeedObservationRequest

    [Attribute_SyncObjectName_Received("weedobservationrequest")]
    internal class Obj_WeedObservationRequest_V1_Factory1 : IObj_Factory
    {
        /// <summary>
        /// Handles "weedobservationrequest" revisions with the V1 processor.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_WeedObservationRequest_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    #region WeedObservationRequest
    /// <summary>
    /// Write-access check for weed observation requests, based on their field work order.
    /// </summary>
    public static class WeedObservationRequest_Manager
    {
        public static bool UserHasWriteAccess(this WeedObservationRequest weedobservationrequest, Contact contact)
        {
            bool ret=false;
            // A request with an empty FieldWorkOrderID has no order to check, so access is denied
            // rather than loading an order from Guid.Empty.
            if (weedobservationrequest.FieldWorkOrderID != System.Guid.Empty)
            {
                FieldWorkOrder fwr= new FieldWorkOrder(weedobservationrequest.DBInfo, weedobservationrequest.FieldWorkOrderID);
                ret=fwr.UserHasWriteAccess(contact);
            }
            return ret;
        }
    }


    /// <summary>
    /// Handles "weedobservation" revisions; this handler is placed inside the
    /// WeedObservationRequest region.
    /// </summary>
    [Attribute_SyncObjectName_Received("weedobservation")]
    internal class Obj_WeedObservation_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_WeedObservation_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    #endregion
}
