/*
 * Async lookup of essential contacts for one farm or many, returned as a dictionary from a Guid to
 * a sequence of contacts.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.Login.Contact;

public interface IContactEssentialsAsyncRepository
{
    Task<Dictionary<Guid, IEnumerable<IContactEssentials>>> GetEssentialFarmContactsAsync(Guid farmId, CancellationToken? cancellationToken = null);
    /// <summary>
    /// Batch overload that takes many farm IDs in one call and returns the same dictionary shape.
    /// </summary>
    Task<Dictionary<Guid, IEnumerable<IContactEssentials>>> GetEssentialFarmContactsAsync(IEnumerable<Guid> farmIds, CancellationToken? cancellationToken = null);
}
