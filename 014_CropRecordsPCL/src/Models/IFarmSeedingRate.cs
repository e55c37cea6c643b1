/*
 * A farm seeding rate entry whose rate, unit, category and system are all strings; no Load method
 * is declared.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IFarmSeedingRate
{
    void Delete();

    void Delete(bool AddRevision);

    Guid RowID();

    void Save();

    string Category { get; set; }
    Guid FarmID { get; set; }
    Guid FarmSeedingRateID { get; set; }
    string Rate { get; set; }
    string RateUnit { get; set; }
    string System { get; set; }
}
