/*
 * Provides per-zone profit arithmetic and lookups that pick a crop price and a flat per-acre
 * expense for a planting from the rate data. Both lookups try the planting's first variety in a
 * fixed order: by variety id, by the crop-and-variety string, by exact crop name, then by
 * crop-name prefix. The name matches ignore case. When nothing matches, the price falls back to
 * the first income entry and the flat expense to the whole-farm price alone. With no rate data,
 * both return 0.
 */
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldByVarietyZoneChart;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsPCL.Helper;
using System;
using System.Linq;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
    public static class YppZoneProfitCalculator
    {
        /// <summary>
        /// Example: yield 50, goal 60, price 10, flat 200 and variable 50 give an expense of 250,
        /// income of 500, profit of 250 and expected profit of 350.
        /// </summary>
        public static YppZoneProfitResult CalculateForZone(
            double yieldAverage,
            double yieldGoal,
            double cropPrice,
            double flatExpensePerAcre,
            double vrExpenseForZone)
        {
            var totalExpense = flatExpensePerAcre + vrExpenseForZone;
            var income = yieldAverage * cropPrice;
            var profit = income - totalExpense;
            // Expected profit uses the yield goal in place of the actual yield, against the same
            // total expense.
            var expectedProfit = yieldGoal * cropPrice - totalExpense;

            return new YppZoneProfitResult
            {
                Income = income,
                Expense = totalExpense,
                Profit = profit,
                ExpectedProfit = expectedProfit
            };
        }

        public static double GetCropPrice(YppIncomeExpenseRatesData incomeExpenseData, ICropPlanting cropPlanting)
        {
            // Returns 0 for null rate data, a null Income list or an empty one.
            if (incomeExpenseData?.Income == null || !incomeExpenseData.Income.Any())
                return 0;

            // A null planting or one with no varieties leaves the id empty and the name null,
            // which skips the first two match steps.
            var firstVariety = cropPlanting?.IVarieties()?.FirstOrDefault();
            var cropVarietyId = firstVariety?.CropVarietyID ?? Guid.Empty;
            var cropNameWithVariety = firstVariety?.CropAndVarietyPlantedString;
            var cropName = cropPlanting != null ? ICropPlanting_Manager.GetFirstCrop(cropPlanting)?.CropName : null;

            // The match steps run in order, and the first hit returns at once, so an id match wins
            // over any name match.
            if (cropVarietyId != Guid.Empty)
            {
                var matchByLinkId = incomeExpenseData.Income.FirstOrDefault(i => i.CropVarietyId == cropVarietyId);
                if (matchByLinkId != null)
                    return matchByLinkId.Price;
            }

            if (!string.IsNullOrEmpty(cropNameWithVariety))
            {
                var matchByNameVariety = incomeExpenseData.Income
                    .FirstOrDefault(i => string.Equals(i.CropName, cropNameWithVariety, StringComparison.OrdinalIgnoreCase));
                if (matchByNameVariety != null)
                    return matchByNameVariety.Price;
            }

            if (!string.IsNullOrEmpty(cropName))
            {
                var matchByNameExact = incomeExpenseData.Income
                    .FirstOrDefault(i => string.Equals(i.CropName, cropName, StringComparison.OrdinalIgnoreCase));
                if (matchByNameExact != null)
                    return matchByNameExact.Price;

                var matchByNameContains = incomeExpenseData.Income
                    .FirstOrDefault(i => i.CropName != null && i.CropName.StartsWith(cropName, StringComparison.OrdinalIgnoreCase));
                if (matchByNameContains != null)
                    return matchByNameContains.Price;
            }

            // When nothing matches, the price of the first income entry is returned.
            return incomeExpenseData.Income.FirstOrDefault()?.Price ?? 0;
        }

        /// <summary>
        /// Adds the whole-farm flat price to the chemical and other prices of the best-matching
        /// crop expense entry.
        /// </summary>
        public static double GetFlatExpensePerAcre(YppIncomeExpenseRatesData incomeExpenseData, ICropPlanting cropPlanting)
        {
            if (incomeExpenseData?.FlatRateExpenses == null)
                return 0;

            var baseFlat = incomeExpenseData.FlatRateExpenses.WholeFarmPrice;

            var firstVariety = cropPlanting?.IVarieties()?.FirstOrDefault();
            var cropVarietyId = firstVariety?.CropVarietyID ?? Guid.Empty;
            var cropNameWithVariety = firstVariety?.CropAndVarietyPlantedString;
            var cropName = cropPlanting != null ? ICropPlanting_Manager.GetFirstCrop(cropPlanting)?.CropName : null;

            YppFlatRateCropExpenseItem cropExpenseMatch = null;

            if (cropVarietyId != Guid.Empty)
            {
                // A null CropExpenses list leaves the match null through the null-conditional
                // operator, and each later step is tried.
                cropExpenseMatch = incomeExpenseData.FlatRateExpenses.CropExpenses
                    ?.FirstOrDefault(c => c.CropVarietyId == cropVarietyId);
            }

            if (cropExpenseMatch == null && !string.IsNullOrEmpty(cropNameWithVariety))
            {
                cropExpenseMatch = incomeExpenseData.FlatRateExpenses.CropExpenses
                    ?.FirstOrDefault(c => string.Equals(c.CropName, cropNameWithVariety, StringComparison.OrdinalIgnoreCase));
            }

            if (cropExpenseMatch == null && !string.IsNullOrEmpty(cropName))
            {
                cropExpenseMatch = incomeExpenseData.FlatRateExpenses.CropExpenses
                    ?.FirstOrDefault(c => string.Equals(c.CropName, cropName, StringComparison.OrdinalIgnoreCase));
            }

            // Uses the same prefix rule as the price lookup, and only runs when every earlier step
            // failed.
            if (cropExpenseMatch == null && !string.IsNullOrEmpty(cropName))
            {
                cropExpenseMatch = incomeExpenseData.FlatRateExpenses.CropExpenses
                    ?.FirstOrDefault(c => c.CropName != null && c.CropName.StartsWith(cropName, StringComparison.OrdinalIgnoreCase));
            }

            var chemPrice = cropExpenseMatch?.ChemicalPrice ?? 0;
            var otherPrice = cropExpenseMatch?.OtherPrice ?? 0;

            // Example: a whole-farm price of 100 with chemical 30 and other 20 gives 150. With no
            // match, the result is 100.
            return baseFlat + chemPrice + otherPrice;
        }
    }

    /// <summary>
    /// Holds one zone's income, total expense, actual profit and goal-based expected profit.
    /// </summary>
    public class YppZoneProfitResult
    {
        public double Income { get; set; }
        public double Expense { get; set; }
        public double Profit { get; set; }
        public double ExpectedProfit { get; set; }
    }
}
