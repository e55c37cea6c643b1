/*
 * Finds fertilizer blends that meet a nutrient target, first with every supplied product and then
 * with fewer products. Solve asks SolverStandard for one blend that uses all the products. If that
 * blend uses more than one product, SolveForLimitedProductCount tries each allowed subset of
 * products with SolverFoundation. FindSolutionForProductSubset keeps the cheapest solution for
 * each product count in an array that both methods share. Last, Solve pads each solution's product
 * list with null slots so that index i matches products[i].
 */
using System.ComponentModel;
using CropRecordsPCL.Models;
using JalmeDor.Core.Domain.BlendSolver.BlendSolverCore;
namespace JalmeDor.Core.Domain.BlendSolver;

public static class BlendSolver
{
    public static List<BlendSolverSolution> Solve(ILinearBlendSolver solver, BlendSolverTarget target, List<BlendSolverProduct> products, bool isIgnoringPrices)
    {
        List<BlendSolverSolution> results = [];

        // No solution is produced when products is null or empty. In that case results stays
        // empty, and the padding loop below never reads products.Count.
        if (products != null && products.Count > 0 && BlendSolverCore.SolverStandard.TrySolve(solver, target, products, isIgnoringPrices, out SolverNutrients? solutionNutrients, out var blendProducts))
        {
            results.Add(new BlendSolverSolution(solutionNutrients, blendProducts));

            // Try getting optimal solution for limited product counts: e.g. without using [n] products [numberOfProductsFound-1, numberOfProductsFound-2, ...].
            if (blendProducts.Count > 1)
            {
                // The bound is one less than the number of products in the full solution. For
                // example, if the full blend used 3 products, only subsets of 1 or 2 products are
                // tried.
                List<BlendSolverSolution> reducedSolutions = SolveForLimitedProductCount(solver, target, products, blendProducts.Count - 1, isIgnoringPrices);
                results.AddRange(reducedSolutions);
            }
        }

        foreach (BlendSolverSolution res in results)
        {
            for (int resInd = 0; resInd < products.Count; resInd++)
            {
                // Names are compared position by position. For products [A,B,C] and a solution
                // [A,C], index 1 compares B with C, so a null is inserted, giving [A,null,C], and
                // index 2 then matches. The resInd == Count test runs first and fills trailing
                // gaps without indexing past the end of the list.
                if (resInd == res.BlendProducts.Count || products[resInd] == null || products[resInd].Name != res.BlendProducts[resInd].Name)
                {
                    res.BlendProducts.Insert(resInd, null);
                }
            }
        }

        return results;
    }

    private static List<BlendSolverSolution> SolveForLimitedProductCount(ILinearBlendSolver solver, BlendSolverTarget target, List<BlendSolverProduct> products, int maxBlendProductsCount, bool isIgnoringPrices)
    {
        List<BlendSolverSolution> results = [];

        // Slot k holds the cheapest solution found that uses k+1 products. Because the slots are
        // read in order, the results come out in ascending product count.
        BlendSolverSolution[] solutionsByProductCounts = new BlendSolverSolution[products.Count];
        // Each bit of the mask picks one product, so n products give 2^n masks. For example, mask
        // 5 (binary 101) picks products 0 and 2.
        int productCombinationsCount = (int)Math.Pow(2, products.Count);
        for (int ind = 0; ind < productCombinationsCount; ind++)
        {
            List<BlendSolverProduct> productSubset = [];

            for (int productInd = 0; productInd < products.Count; productInd++)
            {
                if (products[productInd] == null)
                {
                    continue;
                }

                // A product with a RequiredAmount above zero must be in every subset. A mask that
                // leaves one out is emptied and skipped.
                if ((ind >> productInd) % 2 == 1)
                {
                    productSubset.Add(products[productInd]);
                }
                else if (products[productInd].RequiredAmount > 0)
                {
                    productSubset.Clear();
                    break;
                }
            }

            if (productSubset.Count > 0 && productSubset.Count <= maxBlendProductsCount)
            {
                FindSolutionForProductSubset(solver, target, solutionsByProductCounts, productSubset, isIgnoringPrices);
            }
        }

        for (int ind = 0; ind < solutionsByProductCounts.Length; ind++)
        {
            BlendSolverSolution res = solutionsByProductCounts[ind];
            if (res != null && res.BlendProducts != null)
            {
                results.Add(solutionsByProductCounts[ind]);
            }
        }

        return results;
    }

    private static void FindSolutionForProductSubset(ILinearBlendSolver solver, BlendSolverTarget target, BlendSolverSolution[] bestSolutionsByProductCount, List<BlendSolverProduct> solverProductsSubset, bool isIgnoringPrices)
    {
        bool success = BlendSolverCore.SolverFoundation.TrySolve(solver, target, solverProductsSubset, isIgnoringPrices,
            out SolverNutrients? solutionNutrients,
            out BindingList<BlendSolverProduct>? blendProducts);

        if (success)
        {
            // The slot is chosen by how many products the solver returned, not by the size of the
            // subset. A slot is replaced only by a strictly lower Price.
            if (bestSolutionsByProductCount[blendProducts.Count - 1] == null || solutionNutrients.Price < bestSolutionsByProductCount[blendProducts.Count - 1].SolutionNutrients.Price)
            {
                bestSolutionsByProductCount[blendProducts.Count - 1] = new BlendSolverSolution(solutionNutrients, blendProducts);
            }
        }
    }
}
