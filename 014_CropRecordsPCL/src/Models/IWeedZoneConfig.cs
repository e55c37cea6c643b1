/*
 * Declares a link between a weed and a zone configuration, with an Obsolete flag; Delete returns
 * bool while Save returns nothing, and Reload is offered.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Models
{
    public interface IWeedZoneConfig
    {

        bool Obsolete { get; set; }
        Guid WeedID { get; set; }
        Guid WeedZoneConfigID { get; set; }
        Guid ZoneConfigID { get; set; }

        bool Delete();
        bool Delete(Boolean AddRevision);
        bool Load(Guid WeedZoneConfigIDToLoad);
        bool Reload();
        Guid RowID();
        void Save();
    }
}
