/*
 * Fetches a fertilizer by ID or creates a new one.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IFertilizerRepository
{
    IFertilizer GetByID(Guid id);
    IFertilizer CreateNew();
}
