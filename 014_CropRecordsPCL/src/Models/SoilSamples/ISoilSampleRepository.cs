/*
 * Synchronous soil sample access: fetch by ID, create, and list samples for a field and
 * sampled-date ticks or for one work-order soil test.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models.SoilSamples
{
    public interface ISoilSampleRepository
    {
        ISoilSample GetByID(Guid id);
        ISoilSample CreateNew();
        List<ISoilSample> GetAllForFieldAtSampledDate(Guid fieldId, long sampledDateTicks);
        List<ISoilSample> GetAllForFieldWorkOrderSoilTestId(Guid fieldWorkOrderSoilTestId);
    }
}
