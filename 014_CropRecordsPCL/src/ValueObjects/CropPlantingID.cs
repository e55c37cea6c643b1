/*
 * Typed Guid wrapper built on ValueOf for crop planting identifiers.
 */
using System;
using ValueOf;

namespace CropRecordsPCL.ValueObjects
{
    public class CropPlantingID : ValueOf<Guid, CropPlantingID> { }


}
