/*
 * Async access to seed rate calculations: by ID, as a new instance, or listed for one farm and
 * crop year.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models;

public interface IFarmSeedRateCalcRepository
{
    Task<IFarmSeedRateCalc> GetByID(Guid id);
    Task<IFarmSeedRateCalc> CreateNew();
    Task<List<IFarmSeedRateCalc>> FarmSeedRateCalcs(IFarm farm, int cropYear);
}
