/*
 * Adds a GetCommon query, with an optional nullable token, to the generic async repository for
 * soil test field areas.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.SoilTest.SoilTestFieldArea;

public interface ISoilTestFieldAreaAsyncRepository : IAsyncRepository<ISoilTestFieldAreaProperties>
{
    Task<IEnumerable<ISoilTestFieldAreaProperties>> GetCommon(CancellationToken? cancellationToken = null);
}
