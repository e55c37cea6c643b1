/*
 * Runs a linear blend solve on the usable products and turns the raw amounts into blend products
 * and summed nutrients. Products are filtered first, and the solver returns one amount per
 * filtered product. Each positive amount becomes a new product, whose amount is converted to
 * gallons when it has a gallon price unit.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace JalmeDor.Core.Domain.BlendSolver.BlendSolverCore
{
    static class SolverFoundation
    {
        /// <summary>
        /// Null entries are always dropped, and zero-priced products are dropped too when prices
        /// count. Success means at least one product got a positive amount. An all-zero or empty
        /// solution returns false, an empty list and a fresh SolverNutrients.
        /// </summary>
        internal static bool TrySolve(ILinearBlendSolver solver, BlendSolverTarget target, List<BlendSolverProduct> products, bool isIgnoringPrices, out SolverNutrients solutionNutrients, out BindingList<BlendSolverProduct> blendProducts)
        {
            solutionNutrients = new SolverNutrients();
            blendProducts = new BindingList<BlendSolverProduct>();

            var productsToConsider = new List<BlendSolverProduct>();
            foreach (var p in products)
            {
                if (p != null)
                {
                    if (isIgnoringPrices || p.Nutrients.Price != 0)
                    {
                        productsToConsider.Add(p);
                    }
                }
            }

            if (productsToConsider.Count > 0)
            {
                // The goal flag is the inverse of isIgnoringPrices, so price is minimised only
                // when prices are used.
                var productNutrientSolution = solver.GetSolution(target, productsToConsider, !isIgnoringPrices);

                // solutionLocation advances for every entry, zeros included, so it stays aligned
                // with productsToConsider.
                int solutionLocation = 0;
                foreach (var s in productNutrientSolution)
                {
                    if (s > 0)
                    {
                        var inputProduct = productsToConsider[solutionLocation];

                        // Copy the data from the input product.
                        var blendProduct = new BlendSolverProduct(inputProduct.Name, 0, inputProduct.SolverKey)
                        {
                            Amount = s,
                            Blend = inputProduct.Blend,
                            Fertilizer = inputProduct.Fertilizer,
                        };

                        AdjustBlendAmountForLiquids(blendProduct, inputProduct.PriceUnit, inputProduct.LbsPerImperialGallon);
                        // Nutrients are multiplied by s, the solver amount before any gallon
                        // conversion, not by the adjusted Amount.
                        blendProduct.Nutrients = inputProduct.Nutrients * s;
                        blendProducts.Add(blendProduct);
                        solutionNutrients = solutionNutrients + blendProduct.Nutrients;
                    }

                    solutionLocation++;
                }
            }

            return blendProducts.Count > 0;
        }

        /// <summary>
        /// With 11 lbs per imperial gallon, 110 lbs becomes 10 imperial gallons. "$/gal US" then
        /// also divides by ImperialGallonsPerUSGallon. Any other price unit leaves the amount
        /// unchanged.
        /// </summary>
        private static void AdjustBlendAmountForLiquids(BlendSolverProduct blendProduct, string priceUnit, double lbsPerImperialGallon)
        {
            if (priceUnit == "$/gal IMP")
            {
                blendProduct.Amount = blendProduct.Amount / lbsPerImperialGallon;
            }
            else if (priceUnit == "$/gal US")
            {
                blendProduct.Amount = blendProduct.Amount / lbsPerImperialGallon;
                blendProduct.Amount = blendProduct.Amount / UnitConversion.ImperialGallonsPerUSGallon;
            }
        }
    }
}
