/*
 * Contract for loading, listing, saving and deleting device records. Records are keyed by a string
 * id, and lists can be filtered by an integer system serial number, either all of them or only the
 * active ones. Save and delete return their outcome as a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTDeviceRepository
{
    Task<IQualeVexIOTDeviceProperties> GetByIdAsync(string qualeVexIOTDeviceId);
    Task<IEnumerable<IQualeVexIOTDeviceProperties>> GetAllAsync();
    Task<IEnumerable<IQualeVexIOTDeviceProperties>> GetBySerialAsync(int qualeVexIOTsystemSerialNumber);
    Task<IEnumerable<IQualeVexIOTDeviceProperties>> GetActiveBySerialAsync(int qualeVexIOTsystemSerialNumber);
    Task<bool> SaveAsync(IQualeVexIOTDeviceProperties qualeVexIOTDeviceProperties);
    Task<bool> DeleteAsync(string qualeVexIOTDeviceId);
}
