/*
 * An async repository for product prices with three queries: all prices of one product on a farm,
 * the prices of a price list, and the prices for several products on a farm.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public interface IProductPriceAsyncRepository : IAsyncRepository<IProductPriceProperties>
    {
        /// <summary>
        /// The nullable token has no default here, so callers must pass it, even if only as null.
        /// </summary>
        Task<IEnumerable<IProductPriceProperties>> GetAllPricesForProductByFarm(Guid farmId, Guid productId, CancellationToken? cancellationToken);
        Task<IEnumerable<IProductPriceProperties>> ForPriceList(Guid priceListId, CancellationToken? cancellationToken = null, bool deleted = false);
        Task<IEnumerable<IProductPriceProperties>> GetPricesForSpecificProducts(Guid farmId, IEnumerable<Guid> productIds, CancellationToken? cancellationToken);
    }
}
