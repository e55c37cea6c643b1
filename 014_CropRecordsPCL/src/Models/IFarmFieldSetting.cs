/*
 * Persistent setting linking a farm to a field, adding bool-returning load, reload, save and
 * delete calls to the stored properties.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface IFarmFieldSetting : IFarmFieldSettingProperties
    {
        /// <summary>NOT USED ANYMORE MOVED TO CropPlantingHydrology</summary>
        [Obsolete("Not used anymore moved to CropPlantingHydrology")]
        bool AutoGenerateWaterMaps { get; set; }
        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid FarmFieldSettingIDToLoad);
        bool Reload();
        Guid RowID();
        bool Save();
    }
}
