/*
 * Decides whether a contact may edit a farm field setting by deferring to the write access of the
 * farm that owns it.
 */
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using JalmeDor.Core;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class FarmFieldSetting_Manager
    {
        public static bool UserHasWriteAccess(this FarmFieldSetting_Desktop farmfieldsetting, Contact contact)
        {
            bool returnValue_Result = false;

            // The farm is loaded from the setting's own DBInfo and FarmID. If no farm row exists,
            // ExistsInDatabase is false and the result stays false before Farm_Manager is ever
            // asked.
            Farm_Desktop farm = new Farm_Desktop(farmfieldsetting.DBInfo, farmfieldsetting.FarmID);
            if (farm != null && farm.ExistsInDatabase && Farm_Manager.UserHasWriteAccess(farm, contact)) //contact has write access    
            {
                returnValue_Result = true;
            }

            return returnValue_Result;
        }
    }

    #region Factory


    #endregion
}
