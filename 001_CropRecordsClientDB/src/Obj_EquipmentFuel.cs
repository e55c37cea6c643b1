/*
 * Provides a write-access extension method for EquipmentFuel records. As the code stands, it
 * returns false for every record and user, because neither argument is read.
 */
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using JalmeDor.Core;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class EquipmentFuel_Manager
    {
        public static bool UserHasWriteAccess(this EquipmentFuel equipmentfuel, Guid UserID)
        {
            bool returnValue_Result = false;

            #region Return Value

            return returnValue_Result;

            #endregion
        }
    }

    #region Factory


    #endregion
}
