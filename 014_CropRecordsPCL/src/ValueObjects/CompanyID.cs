/*
 * Typed Guid wrapper built on ValueOf for company identifiers.
 */
using System;
using ValueOf;

namespace CropRecordsPCL.ValueObjects
{
    public class CompanyID : ValueOf<Guid, CompanyID> { }
}
