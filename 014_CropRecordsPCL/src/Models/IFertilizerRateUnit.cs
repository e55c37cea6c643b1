/*
 * A fertilizer rate unit lookup entry holding Unit, UnitOf and UnitPer strings and a sort order;
 * Load returns bool, while Save and Delete return nothing.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IFertilizerRateUnit
{
    void Delete();

    void Delete(bool AddRevision);

    bool Load(Guid FertilizerRateUnitIDToLoad);

    Guid RowID();

    void Save();

    Guid FertilizerRateUnitID { get; set; }
    long SortOrder { get; set; }
    string Unit { get; set; }
    string UnitOf { get; set; }
    string UnitPer { get; set; }
}
