/*
 * Receives air drill revisions from sync and applies them locally. Obj_AirDrill_Factory is the
 * entry point and passes each revision to the version 1 factory. Its queued overload turns the
 * JSON payload into an AirDrill_FastUpdate plus a revision record for a later bulk write. The
 * other overload writes straight to the database through the full AirDrill object instead.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using NLog;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("airdrill")]
    [SRDISingleton]
    internal class Obj_AirDrill_Factory : IObj_Factory
    {
        Obj_AirDrill_V1_Factory abd;
        public Obj_AirDrill_Factory(Obj_AirDrill_V1_Factory obj_AirDrill_V1_Factory)
        {
            abd = obj_AirDrill_V1_Factory;
        }

        /// <summary>
        /// Only the overload that queues fast updates is used from here, and the returned result is
        /// a fresh default ProcessRevisionResult.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return abd.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }//EndClass

    /// <summary>
    /// Internal use class for receiving revisions for the AirDrill object
    /// </summary>
    [SRDISingleton]
    internal class Obj_AirDrill_V1_Factory
    {
        /// <summary>
        /// Process revision method for the object version specified
        /// </summary>
        /// <param name="revision">Revision to be handled</param>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
          
            CropRecordsPCL.Sync.Obj_AirDrill_V1 airdrillRev = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_AirDrill_V1>(revision.ObjectData);

            // Loading first means an existing row is updated in place. When the row is missing,
            // Load empties the ID, and the next line sets it back so the save inserts under the
            // sender's ID instead of a new random one.
            AirDrill airdrill = new AirDrill(revision.DBInfo, airdrillRev.AirDrillID);
         
            airdrill.AirDrillID = airdrillRev.AirDrillID;
            airdrill.AirDrillTemplateID = airdrillRev.AirDrillTemplateID;
            airdrill.EquipmentID = airdrillRev.EquipmentID;

            airdrill.Manufacturer = airdrillRev.Manufacturer;
            airdrill.Model = airdrillRev.Model;
            airdrill.DrillType = airdrillRev.DrillType;
            airdrill.AirDrillWidth = airdrillRev.AirDrillWidth;
            airdrill.RowSpacing = airdrillRev.RowSpacing;
            airdrill.RowSpacingUnit = airdrillRev.RowSpacingUnit;
            airdrill.Description = airdrillRev.Description;
            
            // The deleted state comes from the revision envelope, not from the object payload.
            airdrill.Deleted = revision.Deleted;

            Revision rev = revision.ToDatabaseRevision(airdrillRev.AirDrillID, airdrill);
            // Save with a revision argument calls SaveObject(false), so applying a received change
            // does not record a new local revision.
            airdrill.Save(rev);

            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            CropRecordsPCL.Sync.Obj_AirDrill_V1 rev = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_AirDrill_V1>(revision.ObjectData);

            AirDrill_FastUpdate airdrill = new AirDrill_FastUpdate();

            airdrill.AirDrillID = rev.AirDrillID;
            airdrill.EquipmentID = rev.EquipmentID;
            airdrill.AirDrillTemplateID = rev.AirDrillTemplateID;
            airdrill.Manufacturer = rev.Manufacturer;
            airdrill.Model = rev.Model;
            airdrill.DrillType = rev.DrillType;
            airdrill.AirDrillWidth = rev.AirDrillWidth;
            airdrill.RowSpacing = rev.RowSpacing;
            airdrill.RowSpacingUnit = rev.RowSpacingUnit;
            airdrill.Description = rev.Description;
            airdrill.Deleted = revision.Deleted;

            Revision_FastUpdate faRev = revision.ToDatabaseRevisionFast(rev.AirDrillID, airdrill.TableName);

            // The row is added ahead of its revision record, and both go into the caller's list;
            // nothing is written to the database here.
            FastUpdates.Add(airdrill);
            FastUpdates.Add(faRev);


            return result;
        }

    }//EndClass
}
