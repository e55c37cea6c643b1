/*
 * Creates or gets single varieties, and lists variety properties for a country string. The listing
 * is synchronous but still takes a cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace CropRecordsPCL.Models
{
    public interface ICropVarietyRepository
    {
        ICropVariety CreateNew();

        ICropVariety GetByID(Guid cropVarietyID);

        IEnumerable<ICropVarietyProperties> GetCropVarieties(String country,
            CancellationToken cancelToken);
    }
}
