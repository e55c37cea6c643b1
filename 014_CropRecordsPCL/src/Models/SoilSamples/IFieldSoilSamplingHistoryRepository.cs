/*
 * Creates field soil sampling history records or fetches one by ID.
 */
using System;

namespace CropRecordsPCL.Models.SoilSamples
{
    public interface IFieldSoilSamplingHistoryRepository
    {
        IFieldSoilSamplingHistory GetByID(Guid id);
        IFieldSoilSamplingHistory CreateNew();
    }
}
