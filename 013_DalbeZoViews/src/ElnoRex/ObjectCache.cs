/*
 * Looks up farms and fields by ID and derives names, crop names and farm-local times from them,
 * keeping loaded objects for reuse. The cache is static, so all instances share it. It has a
 * capacity of 500 entries, each expiring one minute after it is stored. Farms and fields are keyed
 * by Guid in the same store, and dbinfo is used only to build an object that is not cached.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;

using BitFaster.Caching.Lru;


namespace DalbeZo.Views.ElnoRex
{
    public class ObjectCache
    {
        private const int CacheCapacity = 500;
        private const int CacheMinutesToLive = 1;

        private static readonly ConcurrentTLru<Guid, object> objectCache =
            new(CacheCapacity, TimeSpan.FromMinutes(CacheMinutesToLive));

        private DBInfo dbinfo;

        public ObjectCache(DBInfo dbinfo)
        {
            this.dbinfo = dbinfo;
        }

        public bool Contains(Guid id)
        {
            var contains = false;
            if (objectCache.TryGet(id, out var ignore))
            {
                contains = true;
            }
            return contains;
        }

        /// <summary>
        /// Never replaces an entry: while an object is cached under this id, later adds with the
        /// same id are ignored.
        /// </summary>
        public void AddObject(Guid id, object obj)
        {
            // make sure we don't add more than one object with the same Id
            if (!objectCache.TryGet(id, out _))
            {
                objectCache.AddOrUpdate(id, obj);
            }
        }

        /// <summary>
        /// Guid.Empty converts the ticks using the machine's local time zone; any other ID uses the
        /// farm's own conversion. Returns DateTime.MinValue if GetFarm returns null.
        /// </summary>
        public DateTime GetFarmTime(Guid farmID, long utcTimeTicks)
        {
            if (farmID == Guid.Empty)
            {
                return new DateTime(utcTimeTicks, DateTimeKind.Utc).ToLocalTime();
            }
            var farm = GetFarm(farmID);
            var date = DateTime.MinValue;
            if (farm != null)
            {
                date = IFarm_Manager.ToFarmLocalTime(new DateTime(utcTimeTicks, DateTimeKind.Utc), farm);
            }
            return date;
        }

        /// <summary>
        /// Reverse of GetFarmTime, with the same Guid.Empty and null-farm handling.
        /// </summary>
        public DateTime GetUtcFromFarmTime(Guid farmID, DateTime dateTime)
        {
            if (farmID == Guid.Empty)
            {
                return dateTime.ToUniversalTime();
            }
            var farm = GetFarm(farmID);
            var date = DateTime.MinValue;
            if (farm != null)
            {
                date = IFarm_Manager.FarmLocalTimeToUtc(dateTime, farm);
            }
            return date;
        }

        /// <summary>
        /// Guid.Empty gives "Unknown", while a null farm gives an empty string. GetFieldName
        /// follows the same pattern.
        /// </summary>
        public string GetFarmName(Guid farmID)
        {
            if (farmID == Guid.Empty)
            {
                return "Unknown";
            }
            var farm = GetFarm(farmID);
            var name = string.Empty;
            if (farm != null)
            {
                name = farm.FarmName;
            }
            return name;
        }

        public string GetFieldName(Guid fieldID)
        {
            if (fieldID == Guid.Empty)
            {
                return "Unknown";
            }
            var field = GetField(fieldID);
            var name = string.Empty;
            if (field != null)
            {
                name = field.FieldName;
            }
            return name;
        }

        /// <summary>
        /// Takes plantings newest crop year first and largest acreage first, skips any whose farm
        /// is null or deleted, and uses the first variety's crop name. For example, with 2023
        /// plantings of 10 and 40 acres and a 2024 planting on a deleted farm, the 40-acre 2023
        /// planting is used. Returns "Unknown" when no planting or variety qualifies.
        /// </summary>
        public string GetFieldCropName(Guid fieldID)
        {
            if (fieldID == Guid.Empty)
            {
                return "Unknown";
            }
            var field = GetField(fieldID);
            var name = "Unknown";
            var cropPlantings = FieldManager.CropPlantings(field).OrderByDescending(x => x.CropYear).ThenByDescending(x => x.Acres).ToList();
            CropPlanting? cp = null;
            foreach (var c in cropPlantings)
            {
                if (c.Farm != null && !c.Farm.Deleted)
                {
                    cp = c;
                    break;
                }
            }
            var cps = cp != null ? CropPlantingManager.Varieties(cp) : null;
            if (cps != null && cps.Count > 0)
            {
                name = cps[0].CropVariety.Crop.CropName;
            }
            return name;
        }

        /// <summary>
        /// Builds and caches a Farm_Desktop on a miss. Farms and fields share one key space, so the
        /// Guid must belong to a farm.
        /// </summary>
        private Farm_Desktop? GetFarm(Guid farmID)
        {
            if (!objectCache.TryGet(farmID, out var farm))
            {
                farm = new Farm_Desktop(dbinfo, farmID);
                objectCache.AddOrUpdate(farmID, farm);
            }
            return (Farm_Desktop?)farm;
        }

        private Field? GetField(Guid fieldID)
        {
            if (!objectCache.TryGet(fieldID, out var field))
            {
                field = new Field(dbinfo, fieldID);
                objectCache.AddOrUpdate(fieldID, field);
            }
            return (Field?)field;
        }
    }
}
