using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using JalmeDor.Core;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class FarmFieldSetting_Manager
    {
        /// <summary>
        /// A field setting takes its edit rights from its farm: the contact may edit it only when
        /// they may edit that farm.
        /// </summary>
        public static bool UserHasWriteAccess(this FarmFieldSetting_Desktop farmfieldsetting, Contact contact)
        {
            bool returnValue_Result = false;

            // The farm is loaded from the same database as the setting, using the setting's
            // FarmID.
            Farm_Desktop farm = new Farm_Desktop(farmfieldsetting.DBInfo, farmfieldsetting.FarmID);
            // A farm ID with no matching row gives false without asking the farm for access
            // rights.
            if (farm != null && farm.ExistsInDatabase && Farm_Manager.UserHasWriteAccess(farm, contact)) //contact has write access    
            {
                returnValue_Result = true;
            }

            return returnValue_Result;
        }
    }

    #region Factory

    /// <summary>
    /// Registers this handler for "farmfieldsetting" revisions, choosing the handler by record
    /// version.
    /// </summary>
    [Attribute_SyncObjectName_Received(tablename: "farmfieldsetting")]
    class Obj_FarmFieldSetting_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return Obj_FarmFieldSetting_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else //V2
            {
                // Any version other than 1, including 0 or values above 2, is handled as V2.
                return Obj_FarmFieldSetting_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    #endregion
}
