using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram;
using CropRecordsPCL.ServerConnection;
using System.Linq;

namespace DalbeZo.Views.Admin.AdminYpp;

/// <summary>
/// Fills the profit columns of the yield export from each farm's stored YPP income and expense
/// rates, per acre and zone as the profit maps work them out (flat expense only).
/// </summary>
[SRDISingleton]
public class AdminYppProfitCalculator
{
	private readonly IFarmRepository _farmRepository;
	private readonly IYppIncomeExpenseRatesLoader _ratesLoader;

	public AdminYppProfitCalculator(IFarmRepository farmRepository, IYppIncomeExpenseRatesLoader ratesLoader)
	{
		_farmRepository = farmRepository;
		_ratesLoader = ratesLoader;
	}

	/// <summary>
	/// A farm that is not on this machine, or a crop year with no stored rates, keeps its profit
	/// columns empty.
	/// </summary>
	public void PopulateProfitData(AdminYppGetYieldDataResultDTO yieldData)
	{
		if (yieldData == null)
			return;

		foreach (var farm in yieldData.Farms)
		{
			IFarm localFarm = _farmRepository.GetByID(farm.FarmID);
			foreach (var field in farm.Fields)
			{
				foreach (var cropPlanting in field.CropPlantings)
				{
					var rates = _ratesLoader.LoadForFarmAndCropYear(localFarm, cropPlanting.CropYear);
					if (rates == null)
						continue;

					var localCropPlanting = localFarm.CropPlantingsForCropYear(cropPlanting.CropYear).FirstOrDefault(c => c.CropPlantingID == cropPlanting.CropPlantingID);
					double cropPrice = YppZoneProfitCalculator.GetCropPrice(rates, localCropPlanting);
					double flatExpensePerAcre = YppZoneProfitCalculator.GetFlatExpensePerAcre(rates, localCropPlanting);

					foreach (var zone in cropPlanting.CropPlantingZoneYields)
					{
						var result = YppZoneProfitCalculator.CalculateForZone(zone.YieldAverage, zone.YieldGoal, cropPrice, flatExpensePerAcre, 0);
						zone.Expenses = result.Expense.ToString("0.00");
						zone.Income = result.Income.ToString("0.00");
						zone.Profit = result.Profit.ToString("0.00");
						zone.ExpectedProfit = result.ExpectedProfit.ToString("0.00");
					}
				}
			}
		}
	}
}
