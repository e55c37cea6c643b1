/*
 * Asynchronously reports whether a field, identified together with its company and farm, has been
 * SWAT mapped.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.Helper
{
    public interface ISwatMapStatusChecker
    {
        Task<bool> HasFieldBeenSwatMapped(Guid fieldId, Guid companyId, Guid farmId);
    }
}
