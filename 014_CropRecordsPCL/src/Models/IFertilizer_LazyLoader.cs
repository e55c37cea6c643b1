/*
 * Looks up fertilizers by ID and exposes RemoveByID and Empty.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IFertilizer_LazyLoader
{
    IFertilizer GetByID(Guid fertilizerID);

    void RemoveByID(Guid fertilizerID);
    void Empty();
}
