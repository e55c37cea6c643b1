/*
 * Async store of EULA records that can save by version, update, find by version or the last active
 * one, and list all of them. Both lookups may return null.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL;

public interface IEulaRepository
{
    Task SaveAsync(string eulaVersion, string eulaText, bool isActive, string description, long modifiedUtcTicks);

    Task UpdateAsync(Eula updatedEula);

    Task<Eula?> GetByVersionAsync(string eulaVersion);

    Task<Eula?> GetLastActiveEulaAsync();

    Task<IEnumerable<Eula>> GetAllAsync();
}
