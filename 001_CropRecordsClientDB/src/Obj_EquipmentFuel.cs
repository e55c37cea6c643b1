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
        /// <summary>
        /// Reports whether the given user may edit this fuel record.
        /// </summary>
        public static bool UserHasWriteAccess(this EquipmentFuel equipmentfuel, Guid UserID)
        {
            // Neither the record nor the user ID is read, so the result is always false for every
            // input, including null.
            bool returnValue_Result = false;

            #region Return Value

            return returnValue_Result;

            #endregion
        }
    }

    #region Factory

    /// <summary>
    /// Registers this handler for "equipmentfuel" revisions.
    /// </summary>
    [Attribute_SyncObjectName_Received(tablename: "equipmentfuel")]
    class Obj_EquipmentFuel_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Every object version is passed to the V1 handler unchanged.
            return Obj_EquipmentFuel_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    #endregion
}
