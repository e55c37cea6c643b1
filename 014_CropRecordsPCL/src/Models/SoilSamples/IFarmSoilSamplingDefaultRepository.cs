/*
 * Fetches defaults by their own ID or by farm ID, and creates new ones; results are
 * IFarmSoilSamplingDefault, not the properties interface.
 */
using System;

namespace CropRecordsPCL.Models.SoilSamples
{
    public interface IFarmSoilSamplingDefaultRepository
    {
        IFarmSoilSamplingDefault GetByID(Guid id);
        IFarmSoilSamplingDefault CreateNew();
        IFarmSoilSamplingDefault GetForFarm(Guid farmId);
    }
}
