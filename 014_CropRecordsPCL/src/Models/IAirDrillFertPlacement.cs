/*
 * Lookup entry for a fertilizer placement option, with a description, an Obsolete flag and a
 * SortOrder. IAirDrillConfig stores a placement as a plain string.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAirDrillFertPlacement
    {

        Guid AirDrillFertPlacementID { get; set; }
        string Description { get; set; }
        string FertPlacement { get; set; }
        bool Obsolete { get; set; }
        Int64 SortOrder { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();

    }
}
