/*
 * Data access for farms: fetch by ID, create, save, and queries that take the farm as their first
 * argument, with counterparts for most query methods on IFarm. It also lists crop years and
 * deleted fields, checks overdue soil samples by farm ID against a day threshold, and returns
 * default soil sampling depth settings.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models;

public interface IFarmRepository
{
    IFarm GetByID(Guid id);

    IFarm CreateNew();
    bool Save(IFarm farm);
    List<ICropPlanting> CropPlantingsForCropYear(IFarm farm, int cropYear);

    IEnumerable<int> CropYears(IFarm farm);

    List<ICropPlanting> CropPlantings(IFarm farm);

    List<IField> Fields(IFarm farm);
    List<IField> FieldsPlanted(IFarm farm, bool includeFieldsPlantedByOtherFarms);
    List<IField> FieldsPlanted(IFarm farm, int cropYear, bool includeFieldsPlantedByOtherFarms);
    List<ICropPlanting> GetCropPlantingsForCropYear(IFarm farm, int cropYear);
    List<IFarmSeedRateCalc> SeedRates(IFarm farm, int cropYear);
    List<IEquipment> AirSeeders(IFarm farm);
    List<IEquipment> FertilizerApplicators(IFarm farm);
    IProductPrice GetNPriceForCropYear(IFarm farm, int cropYear, Season season);
    IFarmContact GetFarmContactById(IFarm farm, Guid contactId);
    List<IField> DeletedFields(IFarm farm);

    bool FarmHasOverdueSoilSamples(Guid farmID, int dayThreshold);

    IFarmSoilSamplingDefault GetDefaultSoilSamplingDepthSettings(IFarm farm);
}
