/*
 * Generic async repository contract for one model interface. It can construct, get, save and
 * delete, create or update from an instance, bulk update, and stream many items by ID.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using System.Threading;

namespace CropRecordsPCL.Models
{
    public interface IAsyncRepository<TInterface>
    {
        Task<TInterface> ConstructAsync();
        Task<bool> SaveAsync(TInterface obj);
        Task<bool> DeleteAsync(TInterface obj);
        /// <summary>
        /// Returns a tuple of a bool and the resulting instance rather than the instance alone.
        /// </summary>
        Task<(bool, TInterface)> CreateFromAsync(TInterface instance, bool includeId = false);
        Task<(bool, TInterface)> UpdateFromAsync(Guid id, TInterface instance);
        Task<IEnumerable<TInterface>> BulkUpdateFromAsync(IEnumerable<TInterface> targets);
        Task<TInterface> GetAsync(Guid id, bool returnDeleted = false);
        Task<TInterface> GetByIdAsync(Guid id);
        /// <summary>
        /// Results arrive as an IAsyncEnumerable, consumed with await foreach. The cancellation
        /// token is nullable, so it can be left out.
        /// </summary>
        IAsyncEnumerable<TInterface> GetManyAsyncEnumerable(IEnumerable<Guid> ids, CancellationToken? cancellationToken = null);
    }
}
