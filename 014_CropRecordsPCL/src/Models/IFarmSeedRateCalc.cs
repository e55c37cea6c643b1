/*
 * A seed rate calculation for one farm, crop variety and crop year, holding a seed lot, TKW,
 * germination and mortality percentages, a desired plant stand, a seeding rate and an alternate
 * rate, each measure paired with a unit string. Farm and variety appear both as IDs and as
 * navigation objects, and the variety name is kept alongside. Load and Reload return bool; Save
 * and Delete return nothing.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFarmSeedRateCalc
    {
        void Delete();

        void Delete(bool AddRevision);

        bool Load(Guid FarmSeedRateCalcIDToLoad);
        bool Reload();
        Guid RowID();
        void Save();

        double AltSeedingRate { get; set; }
        string AltSeedingRateUnit { get; set; }
        Guid CropVarietyID { get; set; }
        ICropVariety ICropVariety { get; set; }
        string CropVarietyName { get; set; }
        int CropYear { get; set; }
        double DesiredPlantStand { get; set; }
        string DesiredPlantStandUnit { get; set; }
        IFarm IFarm { get; set; }
        Guid FarmID { get; set; }
        Guid FarmSeedRateCalcID { get; set; }
        double GerminationPct { get; set; }
        double MortalityPct { get; set; }
        double SeedingRate { get; set; }
        string SeedingRateUnit { get; set; }
        string SeedLot { get; set; }
        double TKW { get; set; }
        string TKW_Unit { get; set; }
    }
}
