/*
 * Applies received cropplanting revisions. The outer factory checks the revision's ObjectVersion:
 * version 1 goes to the V1 factory, and every other value, such as 0, 2 or 3, goes to V2. The two
 * payloads differ in one way: V2 also carries StartDate and EndDate, and V1 leaves them
 * unassigned. Each version factory has two overloads. One loads the row and saves it at once,
 * without recording a new revision. The other fills a FastUpdate row and adds it, followed by its
 * revision record, to the caller's batch list. Errors are caught and returned in
 * ProcessRevisionResult rather than thrown.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("cropplanting")]
    [SRDISingleton]
    internal class Obj_CropPlanting_Factory : IObj_Factory
    {
        private Obj_CropPlanting_V1_Factory obj_CropPlanting_V1_Factory;
        private Obj_CropPlanting_V2_Factory obj_CropPlanting_V2_Factory;

        public Obj_CropPlanting_Factory(Obj_CropPlanting_V1_Factory obj_CropPlanting_V1_Factory, Obj_CropPlanting_V2_Factory obj_CropPlanting_V2_Factory)
        {
            this.obj_CropPlanting_V1_Factory = obj_CropPlanting_V1_Factory;
            this.obj_CropPlanting_V2_Factory = obj_CropPlanting_V2_Factory;
        }

        /// <summary>
        /// Only the overload that takes a FastUpdates list is routed here, so received plantings
        /// always go through the batch path.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return obj_CropPlanting_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return obj_CropPlanting_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    [SRDISingleton]
    internal class Obj_CropPlanting_V1_Factory
    {
        /// <summary>
        /// The row is loaded first, so a field whose text fails to parse keeps the stored value.
        /// For example, an Acres value of "" leaves the stored acres as they were.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();
            try
            {
                // A payload of "null" deserializes to null. The next line then throws, the catch
                // block reports the error, and nothing is saved.
                Obj_CropPlanting_V1 Obj = JsonConvert.DeserializeObject<Obj_CropPlanting_V1>(revision.ObjectData);
                CropPlanting row = new CropPlanting(revision.DBInfo, Obj.CropPlantingID);
                row.CropPlantingID = Obj.CropPlantingID;
                double acres = 0.0d;
                if (double.TryParse(Obj.Acres, out acres))
                {
                    row.Acres = acres;
                }
                row.AcresLinkedToField = Obj.AcresLinkedToField;
                row.CropToEast = Obj.CropToEast;
                row.CropToNorth = Obj.CropToNorth;
                row.CropToWest = Obj.CropToWest;
                row.CropToSouth = Obj.CropToSouth;
                int cropyear = 0;
                if (int.TryParse(Obj.CropYear, out cropyear))
                {
                    row.CropYear = cropyear;
                }
                row.FarmID = Obj.FarmID;
                row.FieldID = Obj.FieldID;
                row.PlantingDescription = Obj.PlantingDescription;
                short SeedingPercentComplete = 0;
                // A value outside the short range fails to parse and leaves the stored value in
                // place. For example, "40000" is too large, while "100" is stored.
                if (short.TryParse(Obj.SeedingPercentComplete, out SeedingPercentComplete))
                {
                    row.SeedingPercentComplete = SeedingPercentComplete;
                }
                short HarvestPercentComplete = 0;
                if (short.TryParse(Obj.HarvestPercentComplete, out HarvestPercentComplete))
                {
                    row.HarvestPercentComplete = HarvestPercentComplete;
                }
                row.Active = Obj.Active;
                row.FieldRegionID = Obj.FieldRegionID;
                // Every field is copied even when the revision is deleted. The deleted flag
                // decides whether the row is hidden.
                row.Deleted = revision.Deleted;
                Revision rev = revision.ToDatabaseRevision(Obj.CropPlantingID, row);
                // Save(Revision) saves without recording a new revision, so applying a received
                // revision does not create another one to send back.
                row.Save(rev);
                Result.Success = true;
            }
            catch (Exception ex)
            {
                Result.Success = false;
                Result.ErrorMessage = "Obj_CropPlanting_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return Result;
        }
        /// <summary>
        /// The FastUpdate row starts from its own defaults and not from the database, so a field
        /// that fails to parse keeps that default in the queued write.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();
            try
            {
                Obj_CropPlanting_V1 Obj = JsonConvert.DeserializeObject<Obj_CropPlanting_V1>(revision.ObjectData);
                CropPlanting_FastUpdate row2 = new CropPlanting_FastUpdate();
                row2.CropPlantingID = Obj.CropPlantingID;
                double acres = 0.0d;
                if (double.TryParse(Obj.Acres, out acres))
                {
                    row2.Acres = acres;
                }
                row2.AcresLinkedToField = Obj.AcresLinkedToField;
                row2.CropToEast = Obj.CropToEast;
                row2.CropToNorth = Obj.CropToNorth;
                row2.CropToWest = Obj.CropToWest;
                row2.CropToSouth = Obj.CropToSouth;
                int cropyear = 0;
                if (int.TryParse(Obj.CropYear, out cropyear))
                {
                    row2.CropYear = cropyear;
                }
                row2.FarmID = Obj.FarmID;
                row2.FieldID = Obj.FieldID;
                row2.PlantingDescription = Obj.PlantingDescription;
                short SeedingPercentComplete = 0;
                if (short.TryParse(Obj.SeedingPercentComplete, out SeedingPercentComplete))
                {
                    row2.SeedingPercentComplete = SeedingPercentComplete;
                }
                short HarvestPercentComplete = 0;
                if (short.TryParse(Obj.HarvestPercentComplete, out HarvestPercentComplete))
                {
                    row2.HarvestPercentComplete = HarvestPercentComplete;
                }
                row2.Active = Obj.Active;
                row2.FieldRegionID = Obj.FieldRegionID;
                row2.Deleted = revision.Deleted;
                Revision_FastUpdate rev2 = revision.ToDatabaseRevisionFast(Obj.CropPlantingID, row2.TableName);
                // The row and its revision record are added together, so a batch never writes one
                // without the other. Nothing is added if an earlier step throws.
                FastUpdates.Add(row2);
                FastUpdates.Add(rev2);
                Result.Success = true;
            }
            catch (Exception ex)
            {
                Result.Success = false;
                Result.ErrorMessage = "Obj_CropPlanting_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return Result;
        }
    }

    /// <summary>
    /// Works like the V1 factory, except that it also copies StartDate and EndDate from the version
    /// 2 payload.
    /// </summary>
    [SRDISingleton]
    internal class Obj_CropPlanting_V2_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();
            try
            {
                Obj_CropPlanting_V2 Obj = JsonConvert.DeserializeObject<Obj_CropPlanting_V2>(revision.ObjectData);
                CropPlanting row = new CropPlanting(revision.DBInfo, Obj.CropPlantingID);
                row.CropPlantingID = Obj.CropPlantingID;
                double acres = 0.0d;
                if (double.TryParse(Obj.Acres, out acres))
                {
                    row.Acres = acres;
                }
                row.AcresLinkedToField = Obj.AcresLinkedToField;
                row.CropToEast = Obj.CropToEast;
                row.CropToNorth = Obj.CropToNorth;
                row.CropToWest = Obj.CropToWest;
                row.CropToSouth = Obj.CropToSouth;
                int cropyear = 0;
                if (int.TryParse(Obj.CropYear, out cropyear))
                {
                    row.CropYear = cropyear;
                }
                row.FarmID = Obj.FarmID;
                row.FieldID = Obj.FieldID;
                row.PlantingDescription = Obj.PlantingDescription;
                short SeedingPercentComplete = 0;
                if (short.TryParse(Obj.SeedingPercentComplete, out SeedingPercentComplete))
                {
                    row.SeedingPercentComplete = SeedingPercentComplete;
                }
                short HarvestPercentComplete = 0;
                if (short.TryParse(Obj.HarvestPercentComplete, out HarvestPercentComplete))
                {
                    row.HarvestPercentComplete = HarvestPercentComplete;
                }
                row.Active = Obj.Active;
                row.FieldRegionID = Obj.FieldRegionID;
                // The dates come over as already-typed values, so no TryParse step is needed for
                // them.
                row.StartDate = Obj.StartDate;
                row.EndDate = Obj.EndDate;
                row.Deleted = revision.Deleted;
                Revision rev = revision.ToDatabaseRevision(Obj.CropPlantingID, row);
                row.Save(rev);
                Result.Success = true;
            }
            catch (Exception ex)
            {
                Result.Success = false;
                Result.ErrorMessage = $"Obj_CropPlanting_V2_Factory.ProcessRevision Failed: {ex}";
            }
            return Result;
        }
        /// <summary>
        /// This is the batch counterpart of the overload above: it queues the row and its revision
        /// and leaves the writes to the caller.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();
            try
            {
                Obj_CropPlanting_V2 Obj = JsonConvert.DeserializeObject<Obj_CropPlanting_V2>(revision.ObjectData);
                CropPlanting_FastUpdate row2 = new CropPlanting_FastUpdate();
                row2.CropPlantingID = Obj.CropPlantingID;
                double acres = 0.0d;
                if (double.TryParse(Obj.Acres, out acres))
                {
                    row2.Acres = acres;
                }
                row2.AcresLinkedToField = Obj.AcresLinkedToField;
                row2.CropToEast = Obj.CropToEast;
                row2.CropToNorth = Obj.CropToNorth;
                row2.CropToWest = Obj.CropToWest;
                row2.CropToSouth = Obj.CropToSouth;
                int cropyear = 0;
                if (int.TryParse(Obj.CropYear, out cropyear))
                {
                    row2.CropYear = cropyear;
                }
                row2.FarmID = Obj.FarmID;
                row2.FieldID = Obj.FieldID;
                row2.PlantingDescription = Obj.PlantingDescription;
                short SeedingPercentComplete = 0;
                if (short.TryParse(Obj.SeedingPercentComplete, out SeedingPercentComplete))
                {
                    row2.SeedingPercentComplete = SeedingPercentComplete;
                }
                short HarvestPercentComplete = 0;
                if (short.TryParse(Obj.HarvestPercentComplete, out HarvestPercentComplete))
                {
                    row2.HarvestPercentComplete = HarvestPercentComplete;
                }
                row2.Active = Obj.Active;
                row2.FieldRegionID = Obj.FieldRegionID;
                row2.StartDate = Obj.StartDate;
                row2.EndDate = Obj.EndDate;
                row2.Deleted = revision.Deleted;
                Revision_FastUpdate rev2 = revision.ToDatabaseRevisionFast(Obj.CropPlantingID, row2.TableName);
                FastUpdates.Add(row2);
                FastUpdates.Add(rev2);
                Result.Success = true;
            }
            catch (Exception ex)
            {
                // The result message names the V2 factory, which tells it apart from V1 failures
                // in the logs.
                Result.Success = false;
                Result.ErrorMessage = $"Obj_CropPlanting_V2_Factory.ProcessRevision Failed: {ex}";
            }
            return Result;
        }
    }
}
