/*
 * Lookup entry for a numeric opener width and its unit, with an Obsolete flag and a SortOrder,
 * plus save and delete.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAirDrillOpenerWidth
    {
        Guid AirDrillOpenerWidthID { get; set; }
        bool Obsolete { get; set; }
        double OpenerWidth { get; set; }
        string OpenerWidthUnit { get; set; }
        Int64 SortOrder { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();
    }
}
