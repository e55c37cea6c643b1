/*
 * Declares a link between a crop and a zone configuration, with an Obsolete flag. Load and Delete
 * return Boolean, while Save returns nothing.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropZoneConfig
    {
        System.Guid CropID { get; set; }
        System.Guid CropZoneConfigID { get; set; }
        System.Boolean Obsolete { get; set; }
        System.Guid ZoneConfigID { get; set; }

        System.Boolean Delete();
        System.Boolean Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CropZoneConfigIDToLoad);
        System.Boolean Reload();
        System.Guid RowID();
        void Save();
    }
}
