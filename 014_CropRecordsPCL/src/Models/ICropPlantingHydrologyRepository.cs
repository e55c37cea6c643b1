/*
 * Gets or creates hydrology records, and lists the ones whose AutoGenerateWaterMaps is set for an
 * integer crop year.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface ICropPlantingHydrologyRepository
    {
        ICropPlantingHydrology GetByID(Guid id);
        ICropPlantingHydrology CreateNew();
        List<ICropPlantingHydrology> CropPlantingHydrologiesWithAutoGenerateWaterMapsEnabledForCropYear(int cropYear);
    }
}
