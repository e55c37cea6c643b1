/*
 * An async repository that adds a query for a price list's discounts, where deleted defaults to
 * false and the token defaults to null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public interface IPriceListDiscountAsyncRepository : IAsyncRepository<IPriceListDiscountProperties>
    {
        Task<IEnumerable<IPriceListDiscountProperties>> ForPriceList(Guid priceListId, CancellationToken? cancellationToken = null, bool deleted = false);
    }
}
