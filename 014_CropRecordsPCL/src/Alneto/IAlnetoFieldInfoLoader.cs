/*
 * Asynchronously loads the AlnetoFieldInfo for one field of a farm.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

public interface IAlnetoFieldInfoLoader
{
    Task<AlnetoFieldInfo> Load(IFarm farm, IField field);
}
