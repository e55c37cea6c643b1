/*
 * Generic async repository for income and expense rate records, plus queries by farm Guid and by
 * farm Guid and crop year. Each query takes an optional cancellation token that may be null.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.YppIncomeExpenseRates;

public interface IYppIncomeExpenseRatesAsyncRepository : IAsyncRepository<IYppIncomeExpenseRatesProperties>
{
    Task<IEnumerable<IYppIncomeExpenseRatesProperties>> ForFarmAsync(System.Guid farmId,
        CancellationToken? cancellationToken = null);

    Task<IEnumerable<IYppIncomeExpenseRatesProperties>> ForFarmAndCropYearAsync(System.Guid farmId, int cropYear,
        CancellationToken? cancellationToken = null);
}
