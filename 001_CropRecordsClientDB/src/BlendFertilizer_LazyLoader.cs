/*
 * Caches blend fertilizer lists per blend id in front of the repository. The first GetByBlend for
 * a blend queries the repository with no cancellation token and the default deleted flag, giving
 * only live, non-obsolete rows; later calls return the stored list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDITransientAsInterfaces]
    public class BlendFertilizer_LazyLoader : IBlendFertilizer_LazyLoader
    {
        public BlendFertilizer_LazyLoader(IBlendFertilizerAsyncRepository blendFertilizerRepository)
        {
            _blendFertilizers = new Dictionary<Guid, IEnumerable<IBlendFertilizerProperties>>();
            _blendFertilizerRepository = blendFertilizerRepository;
        }

        IBlendFertilizerAsyncRepository _blendFertilizerRepository;
        #region BlendFertilizers
        Dictionary<Guid, IEnumerable<IBlendFertilizerProperties>> _blendFertilizers;

        public async Task<IEnumerable<IBlendFertilizerProperties>> GetByBlend(IBlendProperties blendProperties)
        {
            if (_blendFertilizers.ContainsKey(blendProperties.BlendID))
            {
                return _blendFertilizers[blendProperties.BlendID];
            }
            else
            {
                _blendFertilizers[blendProperties.BlendID] = await _blendFertilizerRepository.GetByBlend(blendProperties, null);
                return _blendFertilizers[blendProperties.BlendID];
            }
        }
        /// <summary>
        /// Keys are blend IDs, so a blend fertilizer ID removes an entry only if it equals one of
        /// them. Otherwise the whole cache is cleared, and every blend reloads on its next request.
        /// </summary>
        public void RemoveByID(Guid blendFertilizerID)
        {
            if (!_blendFertilizers.Remove(blendFertilizerID))
            {
                _blendFertilizers.Clear();
            }
        }
        public void Empty()
        {
            _blendFertilizers.Clear();
        }
        #endregion BlendFertilizers
    }
}
