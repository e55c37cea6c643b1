/*
 * Declares a zone configuration with name, abbreviation, description and Obsolete flag; it offers
 * Reload, Save and Delete, but no Load by Guid.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Models
{
    public interface IZoneConfig
    {
        string Abbrev { get; set; }
        string Description { get; set; }
        bool Obsolete { get; set; }
        Guid ZoneConfigID { get; set; }
        string ZoneConfigName { get; set; }
        void Delete();
        void Delete(Boolean AddRevision);
        bool Reload();
        Guid RowID();
        void Save();
    }
}
