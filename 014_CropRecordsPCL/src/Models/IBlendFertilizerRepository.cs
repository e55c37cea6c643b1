/*
 * Two contracts: a repository that gets a blend fertilizer by ID or creates a new one, and a lazy
 * loader that serves fertilizers per blend, removes one by ID, or empties.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public interface IBlendFertilizerRepository
    {
        IBlendFertilizer GetByID(System.Guid id);
        IBlendFertilizer CreateNew();
    }

    public interface IBlendFertilizer_LazyLoader
    {
        Task<IEnumerable<IBlendFertilizerProperties>> GetByBlend(IBlendProperties blendProperties);
        void RemoveByID(System.Guid blendFertilizerID);
        void Empty();
    }
}
