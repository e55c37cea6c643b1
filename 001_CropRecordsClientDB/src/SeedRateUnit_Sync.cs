/*
 * Applies received "seedrateunit" revisions the same way the seed-rate sync does. The registered
 * factory forwards to the V1 factory, which either saves a SeedRateUnit at once or queues a
 * SeedRateUnit_FastUpdate and its revision record for a batch write. Neither path catches
 * exceptions, so a bad payload or a failed save propagates to the caller. Both paths return the
 * result object as constructed.
 */
using CropRecordsClientDB;

using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

using Newtonsoft.Json;

using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Forwards batch-path revisions to the V1 factory injected through the constructor.
    /// </summary>
    [Attribute_SyncObjectName_Received("seedrateunit")]
    [SRDISingleton]
    internal class Obj_SeedRateUnit_Factory : IObj_Factory
    {
        private Obj_SeedRateUnit_V1_Factory apt;

        public Obj_SeedRateUnit_Factory(Obj_SeedRateUnit_V1_Factory obj_SeedRateUnit_V1_Factory)
        {
            apt = obj_SeedRateUnit_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return apt.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_SeedRateUnit_V1_Factory
    {
        /// <summary>
        /// Loads any existing unit by ID, copies the payload fields over it, takes Deleted from the
        /// revision and saves with the converted revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var results = new ProcessRevisionResult();

            var obj_SeedRateUnit = JsonConvert.DeserializeObject<Obj_SeedRateUnit_V1>(revision.ObjectData);

            var seedrateunit = new SeedRateUnit(revision.DBInfo, obj_SeedRateUnit.SeedRateUnitID);
            seedrateunit.SeedRateUnitID = obj_SeedRateUnit.SeedRateUnitID;


            seedrateunit.UnitOf = obj_SeedRateUnit.UnitOf;
            seedrateunit.UnitPer = obj_SeedRateUnit.UnitPer;
            seedrateunit.Unit = obj_SeedRateUnit.Unit;
            seedrateunit.SortOrder = obj_SeedRateUnit.SortOrder;
            seedrateunit.Deleted = revision.Deleted;

            Revision rev = revision.ToDatabaseRevision(obj_SeedRateUnit.SeedRateUnitID, seedrateunit);

            seedrateunit.Save(rev);

            return results;
        }

        /// <summary>
        /// Builds the row object from the payload alone and appends it, followed by its revision
        /// record, to FastUpdates; nothing is written to the database here.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var results = new ProcessRevisionResult();

            var obj_SeedRateUnit = JsonConvert.DeserializeObject<Obj_SeedRateUnit_V1>(revision.ObjectData);

            var seedrateunit = new SeedRateUnit_FastUpdate();

            seedrateunit.SeedRateUnitID = obj_SeedRateUnit.SeedRateUnitID;
            seedrateunit.UnitOf = obj_SeedRateUnit.UnitOf;
            seedrateunit.UnitPer = obj_SeedRateUnit.UnitPer;
            seedrateunit.Unit = obj_SeedRateUnit.Unit;
            seedrateunit.SortOrder = obj_SeedRateUnit.SortOrder;
            seedrateunit.Deleted = revision.Deleted;

            Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj_SeedRateUnit.SeedRateUnitID, seedrateunit.TableName);


            FastUpdates.Add(seedrateunit);
            FastUpdates.Add(rev);


            return results;
        }
    }
}
