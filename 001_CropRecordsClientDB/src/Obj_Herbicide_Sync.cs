/*
 * Applies herbicide revisions received through sync. Obj_Herbicide_Factory receives the V1 and V2
 * factories through its constructor and passes each revision to one of them based on its
 * ObjectVersion. Each factory deserializes the JSON ObjectData into its payload type. The overload
 * without a list writes directly through Herbicide.Save. The overload with a list only queues a
 * Herbicide_FastUpdate and a matching Revision_FastUpdate for a later bulk write. The dispatcher
 * calls only the queueing overloads.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Picks the version-specific factory for each received herbicide revision.
    /// </summary>
    [Attribute_SyncObjectName_Received("herbicide")]
    [SRDISingleton]
    class Obj_Herbicide_Factory
        : IObj_Factory
    {
        Obj_Herbicide_V1_Factory ObjektHerbicideV1Factory;
        Obj_Herbicide_V2_Factory ObjektHerbicideV2Factory;

        public Obj_Herbicide_Factory(Obj_Herbicide_V1_Factory obj_Herbicide_V1_Factory, Obj_Herbicide_V2_Factory obj_Herbicide_V2_Factory)
        {
            ObjektHerbicideV1Factory = obj_Herbicide_V1_Factory;
            ObjektHerbicideV2Factory = obj_Herbicide_V2_Factory;
        }


        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            // Only version 1 goes to the V1 factory. Version 2, and any other value, is handled as
            // V2.
            if (revision.ObjectVersion == 1)
            {
                return ObjektHerbicideV1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return ObjektHerbicideV2Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    [SRDISingleton]
    class Obj_Herbicide_V1_Factory
    {
        /// <summary>
        /// Builds a Herbicide from the ID in the payload, which loads the existing row if there is
        /// one. The received fields are then copied over it. Country is not assigned, so an
        /// existing row keeps the value Load read, and a new row gets an empty string.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult revisionRes = new ProcessRevisionResult();

            Obj_Herbicide_V1 receivedherbicide = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Herbicide_V1>(revision.ObjectData);
            Herbicide herbicide = new Herbicide(revision.DBInfo, receivedherbicide.HerbicideID);

            // This is needed because Load clears the ID to Guid.Empty when the row is missing.
            herbicide.HerbicideID = receivedherbicide.HerbicideID;
            herbicide.Name = receivedherbicide.Name;
            herbicide.HoursRainFast = receivedherbicide.HoursRainFast;
            herbicide.Surfactant = receivedherbicide.Surfactant;
            herbicide.Additive = receivedherbicide.Additive;
            herbicide.HerbicideGroup = receivedherbicide.HerbicideGroup;
            herbicide.Manufacturer = receivedherbicide.Manufacturer;
            herbicide.TankMixes = receivedherbicide.TankMixes;
            herbicide.RecroppingRestrictions = receivedherbicide.RecroppingRestrictions;
            herbicide.WaterVolumes = receivedherbicide.WaterVolumes;
            herbicide.ProductType = receivedherbicide.ProductType;
            herbicide.DoNotFreeze = receivedherbicide.DoNotFreeze;
            herbicide.Obsolete = receivedherbicide.Obsolete;
            // The deleted state comes from the revision, not from the payload.
            herbicide.Deleted = revision.Deleted;

            Revision databaseRevision = revision.ToDatabaseRevision(receivedherbicide.HerbicideID, herbicide);       // convert the sync class revision to our standard one based on LocalDBRow. 

            // Calls SaveObject(false), so no local revision is added on top of the received one.
            // The update or insert event is still raised.
            herbicide.Save(databaseRevision);

            return revisionRes;
        }


        /// <summary>
        /// Reads nothing from the database, so the queued row holds only payload values. Country
        /// therefore stays an empty string, and the later INSERT OR REPLACE writes that value.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult revisionRes = new ProcessRevisionResult();

            Obj_Herbicide_V1 receivedherbicide = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Herbicide_V1>(revision.ObjectData);

            Herbicide_FastUpdate FUherbicide = new Herbicide_FastUpdate();
            FUherbicide.HerbicideID = receivedherbicide.HerbicideID;
            FUherbicide.Name = receivedherbicide.Name;
            FUherbicide.HoursRainFast = receivedherbicide.HoursRainFast;
            FUherbicide.Surfactant = receivedherbicide.Surfactant;
            FUherbicide.Additive = receivedherbicide.Additive;
            FUherbicide.HerbicideGroup = receivedherbicide.HerbicideGroup;
            FUherbicide.Manufacturer = receivedherbicide.Manufacturer;
            FUherbicide.TankMixes = receivedherbicide.TankMixes;
            FUherbicide.RecroppingRestrictions = receivedherbicide.RecroppingRestrictions;
            FUherbicide.WaterVolumes = receivedherbicide.WaterVolumes;
            FUherbicide.ProductType = receivedherbicide.ProductType;
            FUherbicide.DoNotFreeze = receivedherbicide.DoNotFreeze;
            FUherbicide.Obsolete = receivedherbicide.Obsolete;
            FUherbicide.Deleted = revision.Deleted;

            // The revision is tied to the same ID and to the table name herbicides.
            Revision_FastUpdate revFU = revision.ToDatabaseRevisionFast(receivedherbicide.HerbicideID, FUherbicide.TableName);

            // Each revision adds two entries to the caller's list, the row first and then its
            // revision.
            FastUpdates.Add(FUherbicide);
            FastUpdates.Add(revFU);

            // The result is returned in the state it was constructed, since nothing sets it here.
            return revisionRes;
        }
    }




    // this is the herbicide sync received object
    [SRDISingleton]
    class Obj_Herbicide_V2_Factory
    {
        /// <summary>
        /// Works the same way as the V1 direct path, but also copies Country from the payload.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult revisionRes = new ProcessRevisionResult();

            Obj_Herbicide_V2 receivedherbicide = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Herbicide_V2>(revision.ObjectData);
            Herbicide herbicide = new Herbicide(revision.DBInfo, receivedherbicide.HerbicideID);

            herbicide.HerbicideID = receivedherbicide.HerbicideID;
            herbicide.Name = receivedherbicide.Name;
            herbicide.HoursRainFast = receivedherbicide.HoursRainFast;
            herbicide.Surfactant = receivedherbicide.Surfactant;
            herbicide.Additive = receivedherbicide.Additive;
            herbicide.HerbicideGroup = receivedherbicide.HerbicideGroup;
            herbicide.Manufacturer = receivedherbicide.Manufacturer;
            herbicide.TankMixes = receivedherbicide.TankMixes;
            herbicide.RecroppingRestrictions = receivedherbicide.RecroppingRestrictions;
            herbicide.WaterVolumes = receivedherbicide.WaterVolumes;
            herbicide.ProductType = receivedherbicide.ProductType;
            herbicide.DoNotFreeze = receivedherbicide.DoNotFreeze;
            herbicide.Obsolete = receivedherbicide.Obsolete;
            herbicide.Country = receivedherbicide.Country;
            herbicide.Deleted = revision.Deleted;

            Revision databaseRevision = revision.ToDatabaseRevision(receivedherbicide.HerbicideID, herbicide);       // convert the sync class revision to our standard one based on LocalDBRow. 

            herbicide.Save(databaseRevision);

            return revisionRes;
        }


        /// <summary>
        /// Queues a row and its revision just like the V1 fast path, but Country comes from the
        /// payload, so the bulk write stores the received country.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult revisionRes = new ProcessRevisionResult();

            Obj_Herbicide_V2 receivedherbicide = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Herbicide_V2>(revision.ObjectData);

            Herbicide_FastUpdate FUherbicide = new Herbicide_FastUpdate();
            FUherbicide.HerbicideID = receivedherbicide.HerbicideID;
            FUherbicide.Name = receivedherbicide.Name;
            FUherbicide.HoursRainFast = receivedherbicide.HoursRainFast;
            FUherbicide.Surfactant = receivedherbicide.Surfactant;
            FUherbicide.Additive = receivedherbicide.Additive;
            FUherbicide.HerbicideGroup = receivedherbicide.HerbicideGroup;
            FUherbicide.Manufacturer = receivedherbicide.Manufacturer;
            FUherbicide.TankMixes = receivedherbicide.TankMixes;
            FUherbicide.RecroppingRestrictions = receivedherbicide.RecroppingRestrictions;
            FUherbicide.WaterVolumes = receivedherbicide.WaterVolumes;
            FUherbicide.ProductType = receivedherbicide.ProductType;
            FUherbicide.DoNotFreeze = receivedherbicide.DoNotFreeze;
            FUherbicide.Obsolete = receivedherbicide.Obsolete;
            FUherbicide.Country = receivedherbicide.Country;
            FUherbicide.Deleted = revision.Deleted;

            Revision_FastUpdate revFU = revision.ToDatabaseRevisionFast(receivedherbicide.HerbicideID, FUherbicide.TableName);

            FastUpdates.Add(FUherbicide);
            FastUpdates.Add(revFU);

            return revisionRes;
        }
    }

}
