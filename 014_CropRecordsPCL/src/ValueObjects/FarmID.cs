/*
 * Typed Guid wrapper built on ValueOf for farm identifiers.
 */
using System;
using ValueOf;

namespace CropRecordsPCL.ValueObjects
{
    public class FarmID : ValueOf<Guid, FarmID> { }
}
