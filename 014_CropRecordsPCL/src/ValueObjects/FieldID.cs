/*
 * Typed Guid wrapper built on ValueOf for field identifiers.
 */
using System;
using ValueOf;

namespace CropRecordsPCL.ValueObjects
{
    public class FieldID : ValueOf<Guid, FieldID> { }

}
