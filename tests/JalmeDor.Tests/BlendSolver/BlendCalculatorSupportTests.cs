/*
 * Tests the blend calculator's helper classes one at a time. They cover the parser that turns
 * typed nutrient targets and constraints into ranges and kinds, and the checks the screens run
 * before a solve. They also cover the product manager that builds solver products from saved
 * fertilizers, blends and price lists, and the converters between solver pounds and each
 * fertilizer's rate unit. Tests that need saved records each build a throwaway SQLite database in
 * a new temp folder and delete it afterwards.
 */
using System.ComponentModel;
using System.Data.SQLite;
using CropRecordsClientDB;
using JalmeDor.Core.Domain.BlendCalculatorViewModelSupport;
using JalmeDor.Core.Domain.BlendSolver;
using static JalmeDor.Tests.BlendSolverTests.BlendSolverTests;

namespace JalmeDor.Tests.BlendSolverTests;

/// <summary>
/// The blend calculator's support classes as the blend screens call them: the typed targets and
/// constraints, the checks run before a solve, the products made from the farm's fertilizers and
/// prices, and the rates and shares shown for a solution.
/// </summary>
public class BlendCalculatorSupportTests
{
    [Fact]
    public void InputParser_ReadsEachFormOfNutrientTarget()
    {
        // Surrounding spaces are trimmed, and a bare number is a Standard target whose minimum and
        // maximum are both that number.
        AssertTarget(BlendCalculatorInputParser.ParseNutrientInput(" 40 "), 40, 40, BlendSolverRangeType.Standard);
        AssertTarget(BlendCalculatorInputParser.ParseNutrientInput("=12.5"), 12.5, 12.5, BlendSolverRangeType.Equals);
        // ">=" and ">" both read as GreaterThanOrEqual with no upper bound, so the maximum is
        // double.MaxValue.
        AssertTarget(BlendCalculatorInputParser.ParseNutrientInput(">= 20"), 20, double.MaxValue, BlendSolverRangeType.GreaterThanOrEqual);
        AssertTarget(BlendCalculatorInputParser.ParseNutrientInput(">20"), 20, double.MaxValue, BlendSolverRangeType.GreaterThanOrEqual);
        // "*" and a null entry both mean any amount, with 0 at both ends.
        AssertTarget(BlendCalculatorInputParser.ParseNutrientInput("*"), 0, 0, BlendSolverRangeType.Any);
        AssertTarget(BlendCalculatorInputParser.ParseNutrientInput(null), 0, 0, BlendSolverRangeType.Any);

        // A trailing percent sign, with or without a space before it, makes a Percent constraint;
        // a bare number is in pounds and an empty entry is no constraint.
        var percent = BlendCalculatorInputParser.ParseConstraintInput("25 %");
        Assert.Equal((25, BlendSolverConstaintType.Percent), (percent.Constraint, percent.ConstraintType));
        var pounds = BlendCalculatorInputParser.ParseConstraintInput("30");
        Assert.Equal((30, BlendSolverConstaintType.Pounds), (pounds.Constraint, pounds.ConstraintType));
        Assert.Equal(BlendSolverConstaintType.None, BlendCalculatorInputParser.ParseConstraintInput("").ConstraintType);
    }

    [Theory]
    [InlineData("abc")]
    [InlineData("-5")]
    [InlineData("=-1")]
    [InlineData(">=x")]
    public void InputParser_BadNutrientInput_IsAnErrorTheScreenReports(string text)
    {
        // Unreadable text and negative amounts alike come back as an Error range of -1 to -1, and
        // ValidateNutrient turns the same text into the message the screen shows.
        AssertTarget(BlendCalculatorInputParser.ParseNutrientInput(text), -1, -1, BlendSolverRangeType.Error);
        Assert.StartsWith("Invalid format.", BlendCalculatorNutrientManager.ValidateNutrient(text));
    }

    [Theory]
    [InlineData("-3%")]
    [InlineData("x%")]
    [InlineData("-2")]
    [InlineData("ten")]
    public void InputParser_BadConstraintInput_IsAnError(string text)
    {
        // Constraints fail the same way, with -1 as the amount, whether the number is negative or
        // unreadable and whether or not a percent sign follows.
        var constraint = BlendCalculatorInputParser.ParseConstraintInput(text);
        Assert.Equal((-1, BlendSolverConstaintType.Error), (constraint.Constraint, constraint.ConstraintType));
    }

    [Fact]
    public void NutrientManager_ListsTheNutrientsAConstraintCanName_AndPassesGoodInput()
    {
        // ValidateNutrient returns an empty string for input it accepts, so an empty result means
        // no error.
        Assert.Equal(new[] { "N", "P", "K", "S", "Ca", "Mg", "Zn", "Cu", "B", "Mn", "Fe" }, BlendCalculatorNutrientManager.GetNutrientsList());
        Assert.Equal(string.Empty, BlendCalculatorNutrientManager.ValidateNutrient(">=20"));
    }

    [Fact]
    public void PriceManager_NamesUnpricedProducts_AndRefusesAMixOfLiquidsAndSolids()
    {
        // Urea and Potash have a price of 0 and count as unpriced; the null slot is skipped, and
        // the names come out comma-separated in list order.
        var products = new List<BlendSolverProduct> { Product("Urea", 0, 46, 0, 0), null, Product("MAP", 0.40, 11, 52, 0), Product("Potash", 0, 0, 0, 60) };

        Assert.True(BlendCalculatorPriceManager.IsMissingPrices(products, out var missing));
        Assert.Equal("Urea, Potash", missing);
        Assert.True(BlendCalculatorPriceManager.IsProductPriceUnitConsistent(products));

        // One product priced by the imperial gallon among products priced by the pound makes the
        // units inconsistent.
        products.Add(Product("UAN 28", 0.25, 28, 0, 0, 0, "$/gal IMP", 12.8));
        Assert.False(BlendCalculatorPriceManager.IsProductPriceUnitConsistent(products));
    }

    [Fact]
    public void SolverProductManager_NamesTargetNutrientsNoProductCarries_AndGivesEachProductsShare()
    {
        var products = new List<BlendSolverProduct> { Product("Urea", 0.30, 46, 0, 0), null, Product("MAP", 0.40, 11, 52, 0) };

        // Urea and MAP cover N and P, but no product carries K or Zn, so those two are named; the
        // null product is passed over.
        BlendCalculatorSolverProductManager.GetTargetAndProductStates(Target(("N", "100"), ("P", "40"), ("K", "30"), ("Zn", "2")), products, out var hasTarget, out var missing);
        Assert.True(hasTarget);
        Assert.Equal("K, Zn", missing);

        // A target made only of "any" and "at least 0" counts as no target.
        BlendCalculatorSolverProductManager.GetTargetAndProductStates(Target(("N", "*"), ("S", ">=0")), products, out hasTarget, out missing);
        Assert.False(hasTarget);

        // Shares are of the summed amount: 150 of 200 is 75.00 and 50 of 200 is 25.00, and the
        // null slot shows 0.00, so the strings line up with the blend's slots.
        var blend = new BindingList<BlendSolverProduct> { new("Urea", 0) { Amount = 150 }, null, new("MAP", 0) { Amount = 50 } };
        Assert.Equal(new[] { "75.00", "0.00", "25.00" }, BlendCalculatorSolverProductManager.GetBlendProductPercentages(blend));
    }

    [Fact]
    public void SolverProductManager_MakesAFarmFertilizerIntoAProduct_PricedPerPoundFromTheFarmsPriceList()
    {
        var folder = Path.Combine(Path.GetTempPath(), "jalmedor-blend-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            var userDB = new UserDB(Path.Combine(folder, "user.db"), null);
            var dbinfo = userDB.dbinfo;
            dbinfo.UserID = Guid.NewGuid();
            dbinfo.ClientDeviceID = Guid.NewGuid();

            var farm = new Farm_Desktop(dbinfo) { FarmName = "North Farm" };
            farm.Save();
            var urea = new Fertilizer(dbinfo) { FertilizerName = "Urea", ColDescLine1 = "Urea 46-0-0", N = 46, DefaultUnits = "lbs/ac" };
            urea.Save();
            var priceList = new PriceList(dbinfo) { Description = "Co-op", Active = true };
            priceList.Save();
            // The active price list reaches the farm only through this permission row, which names
            // the farm as the party.
            new PriceListPermission(dbinfo) { PartyID = farm.FarmID, PriceListID = priceList.PriceListID, PartyType = "farm" }.Save();
            new ProductPrice(dbinfo)
            {
                // The date window brackets the current time, so the price is in force; 661.386 per
                // tonne divided by about 2204.6 lb per tonne is 0.30 per lb.
                ProductID = urea.FertilizerID, PriceListID = priceList.PriceListID, Price = 661.386, PriceUnit = "$/tonne",
                CalculatePrice = false, DateFrom = DateTime.UtcNow.AddDays(-10), DateTo = DateTime.UtcNow.AddDays(10),
            }.Save();

            // With a fertilizer and no blend, the product takes its name from ColDescLine1 and its
            // analysis as fractions, so 46 % N becomes 0.46 and an unset P stays 0.
            var product = BlendCalculatorSolverProductManager.GetBlendSolverProduct(farm, urea, null);

            Assert.Equal("Urea 46-0-0", product.Name);
            Assert.Equal("$/tonne", product.PriceUnit);
            Assert.Equal(0.30, product.Nutrients.Price, 4);
            Assert.Equal(0.46, product.Nutrients.N, 6);
            Assert.Equal(0, product.Nutrients.P);
        }
        finally
        {
            // Pooled SQLite connections keep the database file open, so the pools are cleared
            // before the folder is deleted; a failed delete is ignored so cleanup never fails the
            // test.
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }

    [Fact]
    public void SolverProductManager_MakesABlendIntoAProduct_WithTheBlendsDensity()
    {
        var folder = Path.Combine(Path.GetTempPath(), "jalmedor-blend-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            var userDB = new UserDB(Path.Combine(folder, "user.db"), null);
            var dbinfo = userDB.dbinfo;
            dbinfo.UserID = Guid.NewGuid();
            dbinfo.ClientDeviceID = Guid.NewGuid();

            var farm = new Farm_Desktop(dbinfo) { FarmName = "North Farm" };
            farm.Save();
            var blend = new Blend(dbinfo) { FarmID = farm.FarmID, ColDescLine1 = "UAN blend" };
            blend.Save();
            // 300 US gal per tonne is 8.825 lb per imperial gallon; the whole blend is this product.
            new BlendFertilizer(dbinfo) { BlendID = blend.BlendID, FertilizerName = "UAN 28", BlendPercent = 100, GallonsUSPerTonne = 300 }.Save();

            // With only a blend given, the product takes the blend's description, and its density
            // comes from the blend's fertilizer.
            var product = BlendCalculatorSolverProductManager.GetBlendSolverProduct(farm, null, blend);

            Assert.Equal("UAN blend", product.Name);
            // 300 US gallons is about 249.8 imperial gallons, and 2204.6 lb divided by that is
            // 8.825.
            Assert.Equal(8.825, product.LbsPerImperialGallon, 3);
        }
        finally
        {
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }

    [Fact]
    public void Converters_TurnConstraintsIntoPounds_AndSolvedPoundsIntoTheFertilizersRateUnit()
    {
        // A Percent constraint is that share of the given pounds, 20 % of 50 being 10, while a
        // Pounds constraint comes back unchanged.
        Assert.Equal(10, BlendCalculatorConverters.GetConstraintInPounds(new BlendSolverNutrientConstraint(20, BlendSolverConstaintType.Percent), 50));
        Assert.Equal(20, BlendCalculatorConverters.GetConstraintInPounds(new BlendSolverNutrientConstraint(20, BlendSolverConstaintType.Pounds), 50));

        // A farm in acres solves in lb/ac, one in hectares in kg/ha.
        var urea = new Fertilizer(null) { DefaultUnits = "kg/ha", DefaultUnitsMetric = "t/ha" };
        // On an acres farm, 200 lb/ac becomes about 224.2 kg/ha; on a hectares farm the metric
        // unit t/ha is used, and 200 kg/ha is 0.2 t/ha.
        Assert.Equal(224.2, BlendCalculatorConverters.TranslateRateToFertilizerUnit(200, null, urea, "acres"));
        Assert.Equal(0.2, BlendCalculatorConverters.TranslateRateToFertilizerUnit(200, null, urea, "hectares"));

        // 300 US gal per tonne is 8.82 lb per imperial gallon.
        var uan = new Fertilizer(null) { DefaultUnits = "gal/ac IMP", GallonsUSPerTonne = 300 };
        // 100 lb divided by about 8.825 lb per imperial gallon is 11.33, rounded to 11.3 gal/ac.
        Assert.Equal(11.3, BlendCalculatorConverters.TranslateRateToFertilizerUnit(100, null, uan, "acres"));
    }

    static void AssertTarget(BlendSolverNutrientTarget target, double minimum, double maximum, BlendSolverRangeType rangeType)
    {
        Assert.Equal((minimum, maximum, rangeType), (target.Minimum, target.Maximum, target.RangeType));
    }
}
