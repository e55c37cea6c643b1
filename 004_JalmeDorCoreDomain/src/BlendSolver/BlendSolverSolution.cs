/*
 * Holds one blend result: its total nutrients and price, plus a product list that may hold null
 * slots. Those slots keep list positions lined up with the input products. The class can be
 * rebuilt from its DTO, report each product's share of the blend, and check itself against a
 * target.
 */
using System.ComponentModel;
using CropRecordsPCL.Models;
using JalmeDor.Core.Domain.BlendSolver.DataTransfer;

namespace JalmeDor.Core.Domain.BlendSolver;

public class BlendSolverSolution
{
    public BlendSolverSolution(SolverNutrients solutionNutrients, BindingList<BlendSolverProduct> blendProducts)
    {
        SolutionNutrients = solutionNutrients;
        BlendProducts = blendProducts;
    }

    public BlendSolverSolution(BlendSolverSolutionDto dto)
    {
        SolutionNutrients = new SolverNutrients(dto.SolverNutrients);
        BlendProducts = [];

        foreach (var product in dto.Products)
        {
            // Null entries are kept as null slots so that positions still line up with the input
            // products.
            BlendProducts.Add(product == null ? null : new BlendSolverProduct(product));
        }
    }

    public SolverNutrients SolutionNutrients { get; set; }
    public BindingList<BlendSolverProduct> BlendProducts { get; set; }
    /// <summary>
    /// Null slots count as zero.
    /// </summary>
    public double BlendTotalAmount => BlendProducts.Sum(x => x?.Amount ?? 0);

    public double GetBlendPercentage(BlendSolverProduct blend, int decimalPlaces = 2)
    {
        if (blend == null)
        {
            return 0;
        }

        // Products are matched by SolverKey, not by Name. If the product is not in the blend, the
        // result is 0.
        var me = BlendProducts.FirstOrDefault(b => b?.SolverKey == blend.SolverKey);
        if(me == null)
        {
            return 0;
        }

        // For example, amounts of 30 and 70 give 30 for the first product, rounded to
        // decimalPlaces.
        return Math.Round((me.Amount / BlendTotalAmount) * 100, decimalPlaces);
    }

    public bool IsWithinTargetRange(BlendSolverTarget target, bool ignorePrice = true)
    {
        // The target is copied through its DTO form, so changing prices below does not alter the
        // caller's target.
        var actualTarget = new BlendSolverTarget
        {
            Minimum = new SolverNutrients(target.Minimum.ToDto()),
            Maximum = new SolverNutrients(target.Maximum.ToDto()),
            RangeType = new BlendSolverNutrientsRangeType(target.RangeType.ToDto())
        };

        if (ignorePrice)
        {
            // With ignorePrice set, the price bounds are as wide as a double allows.
            actualTarget.Minimum.Price = Double.MinValue;
            actualTarget.Maximum.Price = Double.MaxValue;
        }

        // Both bounds are widened by half the default variance before the comparison.
        var tolerance = (SolverNutrients.GetDefaultVariance() / 2);

        bool isAtOrAboveMin = this.SolutionNutrients > actualTarget.Minimum - tolerance;
        bool isAtOrBelowMax = this.SolutionNutrients < actualTarget.Maximum + tolerance;

        var isWithinTarget = isAtOrAboveMin && isAtOrBelowMax;

        return isWithinTarget;
    }
}
