using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using JalmeDor.Core;
using System.Collections.Generic;
using SoldaNex;

namespace CropRecordsClientDB
{
    public static class FertilityPlanFieldWorkOrder_Manager
    {
        /// <summary>
        /// Edit rights for this record come from the Field of the record's field work order, loaded
        /// from the same database.
        /// </summary>
        public static bool UserHasWriteAccess(this FertilityPlanFieldWorkOrder fertilityplanfieldworkorder, Contact contact)
        {
            bool returnValue_Result = false;

            // The answer is whatever FieldManager returns for that Field and contact, with no
            // existence check made here first.
            if (FieldManager.UserHasWriteAccess(new Field(fertilityplanfieldworkorder.DBInfo, fertilityplanfieldworkorder.FieldWorkOrder.FieldID), contact)) //contact has write access    
            {
                returnValue_Result = true;
            }

            return returnValue_Result;
        }
    }

    #region Factory


    #endregion
}
