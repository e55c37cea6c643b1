using CropRecordsPCL.Models;
using JalmeDor.Core.Domain.BlendCalculatorViewModelSupport;
using JalmeDor.Core.Domain.BlendSolver;
using JalmeDor.Core.Domain.BlendSolver.BlendSolverCore;

namespace JalmeDor.Tests.BlendSolverTests;

/// <summary>
/// The blend calculator's solve as the blend screen joins it: the typed targets go through
/// BlendCalculatorInputParser, the products are made from their analysis (NPKS_Percent) and
/// price per lb, and BlendSolver.Solve runs the OR-Tools solver (LinearGoogleBlendSolver).
/// </summary>
public class BlendSolverTests
{
    readonly ILinearBlendSolver solver = new LinearGoogleBlendSolver();

    internal static BlendSolverTarget Target(params (string Nutrient, string Text)[] entries)
    {
        var target = new BlendSolverTarget();
        foreach (var (nutrient, text) in entries)
        {
            var entered = BlendCalculatorInputParser.ParseNutrientInput(text);
            typeof(SolverNutrients).GetProperty(nutrient).SetValue(target.Minimum, entered.Minimum);
            typeof(SolverNutrients).GetProperty(nutrient).SetValue(target.Maximum, entered.Maximum);
            typeof(BlendSolverNutrientsRangeType).GetProperty(nutrient).SetValue(target.RangeType, entered.RangeType);
        }
        return target;
    }

    internal static BlendSolverProduct Product(string name, double pricePerLb, int n, int p, int k, int s = 0, string priceUnit = "$/lb", double lbsPerGallon = 0)
    {
        return new BlendSolverProduct(name, pricePerLb, priceUnit, lbsPerGallon, new NPKS_Percent { N = n, P = p, K = k, S = s });
    }

    [Fact]
    public void Solve_GivesTheCheapestBlendOfThreeProductsForTheTarget_ThenABlendOfFewerProducts()
    {
        var products = new List<BlendSolverProduct>
        {
            Product("Urea", 0.30, 46, 0, 0),
            Product("MAP", 0.40, 11, 52, 0),
            Product("Potash", 0.25, 0, 0, 60),
            Product("NK 20-0-10", 0.30, 20, 0, 10),
        };
        var target = Target(("N", "71"), ("P", "52"), ("K", "30"));

        var solutions = BlendSolver.Solve(solver, target, products, false);

        Assert.Equal(2, solutions.Count);
        var cheapest = solutions[0];
        Assert.Equal(71, cheapest.SolutionNutrients.N, 4);
        Assert.Equal(52, cheapest.SolutionNutrients.P, 4);
        Assert.Equal(30, cheapest.SolutionNutrients.K, 4);
        Assert.True(cheapest.IsWithinTargetRange(target));
        // One slot per input product, in the input's order; the unused product's slot is empty.
        Assert.Equal(new[] { "Urea", "MAP", "Potash", null }, cheapest.BlendProducts.Select(b => b?.Name));
        Assert.Equal(60 / 0.46, cheapest.BlendProducts[0].Amount, 3);
        Assert.Equal(100, cheapest.BlendProducts[1].Amount, 3);
        Assert.Equal(50, cheapest.BlendProducts[2].Amount, 3);
        Assert.Equal(0.30 * 60 / 0.46 + 0.40 * 100 + 0.25 * 50, cheapest.SolutionNutrients.Price, 3);

        // The cheapest blend that does it with two products costs more.
        var fewer = solutions[1];
        Assert.Equal(new[] { null, "MAP", null, "NK 20-0-10" }, fewer.BlendProducts.Select(b => b?.Name));
        Assert.Equal(100, fewer.BlendProducts[1].Amount, 3);
        Assert.Equal(300, fewer.BlendProducts[3].Amount, 3);
        Assert.Equal(130, fewer.SolutionNutrients.Price, 3);
        Assert.True(fewer.IsWithinTargetRange(target));
    }

    [Fact]
    public void Solve_TargetThatNoMixOfTheProductsCanReach_GivesNoBlend()
    {
        // Both phosphate products carry at least 0.21 lb N per lb P, so 10 N with 100 P can't be met.
        var products = new List<BlendSolverProduct> { Product("MAP", 0.40, 11, 52, 0), Product("DAP", 0.45, 18, 46, 0) };
        var target = Target(("N", "10"), ("P", "100"));

        Assert.Empty(BlendSolver.Solve(solver, target, products, false));
        Assert.Empty(BlendSolver.Solve(solver, target, products, true));
    }

    [Fact]
    public void ForcedTarget_LoosensTheStandardNutrientLeast_UntilABlendIsFound()
    {
        var products = new List<BlendSolverProduct> { Product("MAP", 0.40, 11, 52, 0), Product("DAP", 0.45, 18, 46, 0) };
        var target = Target(("N", "10"), ("P", "100"));

        Assert.True(BlendCalculatorForcedTargetManager.TryGetVariedTargetForForcedSolution(solver, target, products, false, out var forced));

        // N alone is widened, by the default variance (1 lb) times 16, the first step that lets
        // MAP's 21.2 lb N in; P stays as entered and the entered target is untouched.
        Assert.Equal(10 - 16, forced.Minimum.N, 6);
        Assert.Equal(10 + 16, forced.Maximum.N, 6);
        Assert.Equal(100, forced.Minimum.P);
        Assert.Equal(100, forced.Maximum.P);
        Assert.Equal(10, target.Maximum.N);

        var solution = Assert.Single(BlendSolver.Solve(solver, forced, products, false));
        Assert.Equal(new[] { "MAP", null }, solution.BlendProducts.Select(b => b?.Name));
        Assert.Equal(100, solution.SolutionNutrients.P, 4);
        Assert.False(solution.IsWithinTargetRange(target));
    }

    [Fact]
    public void ForcedTarget_NeverLoosensExactOrMinimumTargets()
    {
        var products = new List<BlendSolverProduct> { Product("MAP", 0.40, 11, 52, 0), Product("DAP", 0.45, 18, 46, 0) };
        var target = Target(("N", "=10"), ("P", ">=100"));

        Assert.False(BlendCalculatorForcedTargetManager.TryGetVariedTargetForForcedSolution(solver, target, products, false, out _));
    }

    [Fact]
    public void Solve_IgnoringPrices_UsesUnpricedProducts_AndAddsNoneOfANutrientLeftAtAny()
    {
        // Without prices the solver keeps the amount least, and first tries blends adding nothing
        // the target leaves at "any" (S here), so ammonium sulphate is left out.
        var products = new List<BlendSolverProduct> { Product("Urea", 0, 46, 0, 0), Product("MAP", 0, 11, 52, 0), Product("AmSul", 0, 21, 0, 0, 24) };
        var target = Target(("N", "100"), ("P", "40"), ("S", "*"));

        var solutions = BlendSolver.Solve(solver, target, products, true);

        var solution = Assert.Single(solutions);
        Assert.Equal(new[] { "Urea", "MAP", null }, solution.BlendProducts.Select(b => b?.Name));
        Assert.Equal(100, solution.SolutionNutrients.N, 4);
        Assert.Equal(0, solution.SolutionNutrients.S, 6);

        // With prices in force, unpriced products are left out of the blend.
        Assert.Empty(BlendSolver.Solve(solver, target, products, false));
    }

    [Fact]
    public void Solve_LiquidPricedByTheGallon_GivesTheAmountInGallons()
    {
        var products = new List<BlendSolverProduct> { Product("UAN 28", 0.25, 28, 0, 0, 0, "$/gal IMP", 12.8) };

        var solution = Assert.Single(BlendSolver.Solve(solver, Target(("N", "28")), products, false));

        Assert.Equal(100 / 12.8, solution.BlendProducts[0].Amount, 4);
        Assert.Equal(28, solution.SolutionNutrients.N, 4);
    }

    [Fact]
    public void SolverNutrients_MixedAmountsOrderOneWay_AndAnotherTypeIsNotEqual()
    {
        var a = new SolverNutrients { N = 10, P = 5 };
        var b = new SolverNutrients { N = 5, P = 10 };

        Assert.Equal(-a.CompareTo(b), b.CompareTo(a));
        Assert.NotEqual(0, a.CompareTo(b));
        Assert.False(a.Equals("10-5-0-0"));
    }
}
