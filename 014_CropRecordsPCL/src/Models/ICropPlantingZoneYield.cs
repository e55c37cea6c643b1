/*
 * Adds a planting navigation property and Boolean load, reload, save and delete calls to the
 * zone-yield fields.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropPlantingZoneYield : ICropPlantingZoneYieldProperties
    {
        ICropPlanting ICropPlanting { get; set; }

        bool Delete();
        bool Delete(bool AddRevision);
        bool Load(Guid cropPlantingYieldIDToLoad);
        bool Reload();
        bool Save();
    }
}
