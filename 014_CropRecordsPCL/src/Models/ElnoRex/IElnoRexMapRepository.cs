/*
 * Extends the generic async repository for map records with a lookup of the maps for one field.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.ElnoRex;

public interface IElnoRexMapRepository : IAsyncRepository<IElnoRexMap>
{
    Task<IEnumerable<IElnoRexMap>> GetByFieldId(Guid fieldId, CancellationToken? token = null);
}
