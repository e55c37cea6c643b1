/*
 * Loads income and expense rates for a farm and crop year from that farm's local database. Returns
 * null when the farm is not a Farm_Desktop, has no DBInfo, or has no stored rates row; otherwise
 * returns the row's rates data.
 */
using CropRecordsPCL.Models;
using CropRecordsServerDB;
using CropRecordsPCL.Models.YieldPotentialProgram;
using CropRecordsPCL;

namespace CropRecordsClientDB;

[SRDISingletonAsInterfaces]
public class YppIncomeExpenseRatesLoader : IYppIncomeExpenseRatesLoader
{
    public YppIncomeExpenseRatesData LoadForFarmAndCropYear(IFarm farm, int cropYear)
    {
        if (farm is not Farm_Desktop farmDesktop)
        {
            return null;
        }

        DBInfo? dbInfo = farmDesktop.DBInfo;
        if (dbInfo == null)
        {
            return null;
        }

        YppIncomeExpenseRates? entity = YppIncomeExpenseRates.LoadByFarmAndCropYear(dbInfo, farm.FarmID, cropYear);
        if (entity == null || !entity.ExistsInDatabase)
        {
            return null;
        }

        return entity.GetRatesData();
    }
}
