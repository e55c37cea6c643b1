/*
 * Loads income and expense rate data for one farm and one crop year.
 */
using CropRecordsPCL.Models.YppIncomeExpenseRates;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
    public interface IYppIncomeExpenseRatesLoader
    {
        YppIncomeExpenseRatesData LoadForFarmAndCropYear(IFarm farm, int cropYear);
    }
}
