/*
 * Declares async farm contact operations: a try-create returning an IFarmContactProperties, a
 * farm's users as DTOs, and contacts for one farm and contact pair. That last method streams
 * through IAsyncEnumerable with a non-nullable token, so callers consume it with await foreach.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace CropRecordsPCL.Models.Farm.FarmContact;

public interface IFarmContactAsyncRepository: IAsyncRepository<IFarmContactProperties>
{
    public Task<IFarmContactProperties> TryCreateAsync(IFarmContactProperties farmContact);

    public Task<IEnumerable<FarmUserDto>> GetFarmUsers(Guid farmId, CancellationToken? cancellationToken = default);
    public IAsyncEnumerable<IFarmContactProperties> GetByFarmAndContactAsync(Guid farmId, Guid contactId, CancellationToken cancellationToken = default);
}
