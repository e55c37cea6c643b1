using CropRecordsPCL.Models;


namespace CropRecordsClientDB
{
    // CropHealthObservationDetail
    #region CropHealthObservationDetail
    public static class CropHealthObservationDetail_Manager
    {
        /// <summary>
        /// Write access is decided by the CropPlanting of this row's weed observation, so the
        /// contact must be able to write that planting.
        /// </summary>
        public static bool UserHasWriteAccess(this CropHealthObservationDetail crophealthobservationdetail, Contact contact)
        {
            CropPlanting cp = new WeedObservation(crophealthobservationdetail.DBInfo, crophealthobservationdetail.WeedObservationID).CropPlanting;
            return cp.UserHasWriteAccess(contact);
        }
    }


    #endregion
    // DiseaseObservationDetail
    #region DiseaseObservationDetail
    public static class DiseaseObservationDetail_Manager
    {
        /// <summary>
        /// Same rule as the other observation details: the CropPlanting of the weed observation
        /// decides access.
        /// </summary>
        public static bool UserHasWriteAccess(this DiseaseObservationDetail diseaseobservationdetail, Contact contact)
        {
            CropPlanting cp = new WeedObservation(diseaseobservationdetail.DBInfo, diseaseobservationdetail.WeedObservationID).CropPlanting;
            return cp.UserHasWriteAccess(contact);
        }
    }


    #endregion
    // InsectObservationDetail
    #region InsectObservationDetail
    public static class InsectObservationDetail_Manager
    {
        /// <summary>
        /// Access follows the CropPlanting of the weed observation.
        /// </summary>
        public static bool UserHasWriteAccess(this InsectObservationDetail insectobservationdetail, Contact contact)
        {
            CropPlanting cp = new WeedObservation(insectobservationdetail.DBInfo, insectobservationdetail.WeedObservationID).CropPlanting;
            return cp.UserHasWriteAccess(contact);
        }
    }

    #endregion
    // WeedObservationCropStage
    #region WeedObservationCropStage
    public static class WeedObservationCropStage_Manager
    {
        /// <summary>
        /// Access follows the CropPlanting of the weed observation.
        /// </summary>
        public static bool UserHasWriteAccess(this WeedObservationCropStage weedobservationcropstage, Contact contact)
        {
            CropPlanting cp = new WeedObservation(weedobservationcropstage.DBInfo, weedobservationcropstage.WeedObservationID).CropPlanting;
            return cp.UserHasWriteAccess(contact);
        }
    }

    #endregion
    // WeedObservationDetail
    #region WeedObservationDetail
    public static class WeedObservationDetail_Manager
    {
        /// <summary>
        /// Access follows the CropPlanting of the weed observation.
        /// </summary>
        public static bool UserHasWriteAccess(this WeedObservationDetail weedobservationdetail, Contact contact)
        {
            CropPlanting cp = new WeedObservation(weedobservationdetail.DBInfo, weedobservationdetail.WeedObservationID).CropPlanting;
            return cp.UserHasWriteAccess(contact);
        }
    }
    #endregion
    // WeedObservationRequest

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


    #endregion
}
