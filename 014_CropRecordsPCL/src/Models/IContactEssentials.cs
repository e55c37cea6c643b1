/*
 * Holds the minimal contact shape: a type Guid and its name, plus first and last names.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IContactEssentials
    {
        Guid TypeId { get; set; }
        string Type { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
    }
}
