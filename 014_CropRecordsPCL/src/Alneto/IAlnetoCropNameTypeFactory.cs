/*
 * Maps one crop planting to a single AlnetoCropNameType value.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

public interface IAlnetoCropNameTypeFactory
{
    AlnetoCropNameType FromCropPlanting(ICropPlanting cropPlanting);
}
