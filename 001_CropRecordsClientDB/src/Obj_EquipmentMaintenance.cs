/*
 * Pairs a write-access extension for EquipmentMaintenance records with a factory for received
 * "equipmentmaintenance" revisions. The access check returns false for any input. The factory
 * forwards each revision and the by-reference FastUpdates list to the static
 * Obj_EquipmentMaintenance_V1_Factory.ProcessRevision.
 */
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using JalmeDor.Core;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class EquipmentMaintenance_Manager
    {
        /// <summary>
        /// Neither the record nor UserID is read, so a null record still yields false.
        /// </summary>
        public static bool UserHasWriteAccess(this EquipmentMaintenance equipmentmaintenance, Guid UserID)
        {
            bool returnValue_Result = false;
            
            return returnValue_Result;
        }
    }

    #region Factory

    [Attribute_SyncObjectName_Received("equipmentmaintenance")]
    class Obj_EquipmentMaintenance_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_EquipmentMaintenance_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    #endregion
}
