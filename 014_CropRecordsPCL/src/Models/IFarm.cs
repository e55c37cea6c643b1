/*
 * Farm object that combines its stored properties with IComparable sorting and queries for its
 * fields, crop plantings, seed rates, equipment, prices, contacts and summary images. Most queries
 * take a crop year to scope results; IFieldsPlanted also has an overload without one, and both
 * overloads take a flag for including fields planted by other farms. NewFarm and ExistsInDatabase
 * are separate settable flags, and IFarmRepository declares counterparts taking the farm for most
 * of these queries.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;

namespace CropRecordsPCL.Models
{
    public interface IFarm : IComparable<IFarm>, IFarmProperties
    {
        bool NewFarm { get; set; }
        bool ExistsInDatabase { get; set; }
        int IMostRecentCropYear();
        bool Reload();
        bool Save();
        List<IField> IFields();
        List<ICropPlanting> CropPlantingsForCropYear(int cropYear);
        List<ICropPlanting> ICropPlantings();
        List<IField> IFieldsPlanted(bool includeFieldsPlantedByOtherFarms);
        List<IField> IFieldsPlanted(int cropYear, bool includeFieldsPlantedByOtherFarms);
        List<ICropPlanting> IGetCropPlantingsForCropYear(int cropYear);
        List<IFarmSeedRateCalc> ISeedRates(int cropYear);
        List<IEquipment> IAirSeeders();
        List<IEquipment> IFertilizerApplicators();
        IProductPrice IGetNPriceForCropYear(int cropYear, Season season);
        IFarmContact FarmContact(Guid contactId);

        IFarmSummaryImage GetIFarmSummaryImage(string summaryImageName, string summaryImageType,
            int cropYear);

        List<IFarmSummaryImage> GetIFarmSummaryImagesByType(string summaryImageType, int cropYear);
    }
}
