/*
 * Declares async lookups of farm field settings for one farm or for one field. Both take a deleted
 * flag that defaults to false and a nullable token that defaults to null, so a call with only a
 * Guid is valid.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.Farm.FarmFieldSetting;

public interface IFarmFieldSettingAsyncRepository : IAsyncRepository<IFarmFieldSettingProperties>
{
    public Task<IEnumerable<IFarmFieldSettingProperties>> ForFarm(
        Guid farmId, 
        bool deleted = false,
        CancellationToken? cancellationToken = default);
    
    public Task<IEnumerable<IFarmFieldSettingProperties>> ForField(
        Guid fieldId, 
        bool deleted = false,
        CancellationToken? cancellationToken = default);
}
