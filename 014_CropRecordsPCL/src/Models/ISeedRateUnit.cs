/*
 * A seed rate unit described by Unit, UnitOf and UnitPer strings and a sort order, with load, save
 * and delete calls.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface ISeedRateUnit
    {
        Guid SeedRateUnitID { get; set; }
        long SortOrder { get; set; }
        string Unit { get; set; }
        string UnitOf { get; set; }
        string UnitPer { get; set; }

        void Delete();
        void Delete(bool AddRevision);
        bool Load(Guid SeedRateUnitIDToLoad);
        Guid RowID();
        void Save();
    }
}
