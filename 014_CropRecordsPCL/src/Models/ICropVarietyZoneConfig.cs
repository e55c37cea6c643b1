/*
 * Declares a link between a crop variety and a zone configuration, with an Obsolete flag. Load and
 * Delete return Boolean, while Save returns nothing.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface ICropVarietyZoneConfig
    {
        System.Guid CropVarietyID { get; set; }
        System.Guid CropVarietyZoneConfigID { get; set; }
        System.Boolean Obsolete { get; set; }
        System.Guid ZoneConfigID { get; set; }

        System.Boolean Delete();
        System.Boolean Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CropVarietyZoneConfigIDToLoad);
        System.Boolean Reload();
        System.Guid RowID();
        void Save();
    }
}
