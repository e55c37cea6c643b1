/*
 * Generic async repository for daily normals, plus a bulk insert that returns an int and a lookup
 * across several field ids.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDaymetNormals;

public interface IQualeVexIOTDaymetNormalsRepository : IAsyncRepository<IQualeVexIOTDaymetNormalsProperties>
{
    Task<int> BulkInsertAsync(IEnumerable<IQualeVexIOTDaymetNormalsProperties> items);
    Task<IEnumerable<IQualeVexIOTDaymetNormalsProperties>> GetByFieldIdAsync(IEnumerable<Guid> fieldIds);
}
