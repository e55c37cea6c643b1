/*
 * Builds the outgoing sync payload for herbicides as an Obj_Herbicide_V2, and declares itself as
 * object version 2. GetSyncObject loads the herbicide named by a revision and hands it to
 * ToSyncObject. ToSyncObject copies the fields, or only the ID when the row or the revision is
 * deleted.
 */
using System;
using CropRecordsClientDB;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("herbicides")]
    public class Herbicide_Sync : IObj_Sync
    {
        public Herbicide_Sync()
        {
            ObjectName = "herbicide";
            ObjectNamePlural = "herbicides";
            // This matches the Obj_Herbicide_V2 shape that ToSyncObject produces.
            LatestVersion = 2;
        }

        protected override object GetSyncObject(Revision revision)
        {
            Herbicide herbicide = new Herbicide(revision.DBInfo, revision.RowID);

            // Load clears HerbicideID to Guid.Empty when the row is not found, so the revision's
            // RowID is put back here so the payload still names the herbicide.
            herbicide.HerbicideID = revision.RowID;
            return ToSyncObject(herbicide, revision);

        }

        /// <summary>
        /// Returns null if any step throws, because the exception is swallowed.
        /// </summary>
        public object ToSyncObject(Herbicide herbicide, Revision revision)
        {
            object syncObj = null;
            try
            {
                Obj_Herbicide_V2 obj = new Obj_Herbicide_V2();
                obj.HerbicideID = herbicide.HerbicideID;
                // For a deleted herbicide or a deleted revision, only HerbicideID is set, and
                // every other field keeps the Obj_Herbicide_V2 default.
                if ((!herbicide.Deleted) && (!revision.Deleted))
                {
                    obj.Name = herbicide.Name;
                    obj.HoursRainFast = herbicide.HoursRainFast;
                    obj.Surfactant = herbicide.Surfactant;
                    obj.Additive = herbicide.Additive;
                    obj.HerbicideGroup = herbicide.HerbicideGroup;
                    obj.Manufacturer = herbicide.Manufacturer;
                    obj.TankMixes = herbicide.TankMixes;
                    obj.RecroppingRestrictions = herbicide.RecroppingRestrictions;
                    obj.WaterVolumes = herbicide.WaterVolumes;
                    obj.ProductType = herbicide.ProductType;
                    obj.DoNotFreeze = herbicide.DoNotFreeze;
                    obj.Obsolete = herbicide.Obsolete;
                    obj.Country = herbicide.Country;
                }
                syncObj = obj;
            }
            catch
            { }
            return syncObj;
        }
    }



}
