/*
 * Declares async farm operations on top of the generic repository: creating a user account tied to
 * a farm, a company and the acting user, finding a farm's grower company, searching by farm name
 * with a caller-given result limit, and fetching farms that match a dictionary of named
 * parameters. Only the search and parameter queries accept a token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.Company.InternalCompany;
using CropRecordsPCL.Models.Login.UserData;

namespace CropRecordsPCL.Models.Farm.Farm;

public interface IFarmAsyncRepository : IAsyncRepository<IFarmProperties>
{
    public Task<UserCreateResultDTO> CreateNewFarmUser(
        UserCreateRequestDTO account,
        IFarmProperties onFarm,
        ICompanyProperties onCompany,
        IUserProperties byUser);

    public Task<ICompanyProperties> GetGrower(IFarmProperties farm);


    public Task<IEnumerable<IFarmProperties>> SearchByFarmName(string name, int limit, CancellationToken? cancellationToken = default);
    public Task<IEnumerable<IFarmProperties>> GetManyAsync(Dictionary<string, object> parameters, CancellationToken? cancellationToken = default);
}
