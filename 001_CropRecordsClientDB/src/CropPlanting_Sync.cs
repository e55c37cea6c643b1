/*
 * Turns a stored crop planting into a version 2 sync object for the revision being sent;
 * LatestVersion is 2 to match. The row is loaded by the revision's RowID, and its ID is then set
 * again so that a missing row still carries that ID. A deleted row or deleted revision sends only
 * the ID. Otherwise numbers are sent as text, and Acres is formatted with "0.##", so 12.345
 * becomes "12.35" and 40 becomes "40". Any exception makes ToSyncObject return null.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("cropplantings")]
    public class CropPlanting_Sync : IObj_Sync
    {
        public CropPlanting_Sync()
        {
            ObjectName = "cropplanting";
            ObjectNamePlural = "cropplantings";
            LatestVersion = 2;
        }

        protected override object GetSyncObject(Revision revision)
        {
            CropPlanting cropplanting = new CropPlanting(revision.DBInfo, revision.RowID)
            {
                CropPlantingID = revision.RowID
            };
            return ToSyncObject(cropplanting, revision);
        }

        public object ToSyncObject(CropPlanting cropplanting, Revision revision)
        {
            object SyncObject = null;
            try
            {
                var Obj = new Obj_CropPlanting_V2();

                Obj.CropPlantingID = cropplanting.CropPlantingID;

                if (!cropplanting.Deleted && !revision.Deleted)
                {
                    Obj.Acres = cropplanting.Acres.ToString("0.##");
                    Obj.AcresLinkedToField = cropplanting.AcresLinkedToField;
                    Obj.CropToEast = cropplanting.CropToEast;
                    Obj.CropToNorth = cropplanting.CropToNorth;
                    Obj.CropToSouth = cropplanting.CropToSouth;
                    Obj.CropToWest = cropplanting.CropToWest;
                    Obj.CropYear = cropplanting.CropYear.ToString();
                    Obj.FarmID = cropplanting.FarmID;
                    Obj.FieldID = cropplanting.FieldID;
                    Obj.PlantingDescription = cropplanting.PlantingDescription;
                    Obj.SeedingPercentComplete = cropplanting.SeedingPercentComplete.ToString();
                    Obj.HarvestPercentComplete = cropplanting.HarvestPercentComplete.ToString();
                    Obj.Active = cropplanting.Active;
                    Obj.FieldRegionID = cropplanting.FieldRegionID;
                    Obj.StartDate = cropplanting.StartDate;
                    Obj.EndDate = cropplanting.EndDate;
                }
                SyncObject = Obj;
            }
            catch
            {
            }
            return SyncObject;
        }
    }
}
