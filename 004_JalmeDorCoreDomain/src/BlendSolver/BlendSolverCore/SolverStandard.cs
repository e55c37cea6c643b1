/*
 * Entry point for a standard blend solve. When prices are ignored, it first tries a stricter
 * target in which every nutrient marked Any is forced to zero, and falls back to SolverFoundation
 * with the original target if that finds nothing. When prices are used, it goes straight to
 * SolverFoundation.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace JalmeDor.Core.Domain.BlendSolver.BlendSolverCore
{
    public static class SolverStandard
    {
        /// <summary>
        /// Slack added to both sides of each constraint row, so a Standard target of 100 accepts
        /// 99.999999 to 100.000001.
        /// </summary>
        public const double SolverEpsilon = 1.0e-6;

        internal static bool TrySolve(ILinearBlendSolver solver, BlendSolverTarget target, List<BlendSolverProduct> products, bool isIgnoringPrices, out SolverNutrients solutionNutrients, out BindingList<BlendSolverProduct> blendProducts)
        {
            var success = false;

            solutionNutrients = null;
            blendProducts = null;

            // Only the price-ignoring path tries the zeroed-Any target first.
            if (isIgnoringPrices)
            {
                success = TrySolveUnpriced(solver, target, products, out solutionNutrients, out blendProducts);
            }

            if (!success)
            {
                // The fallback passes the caller's isIgnoringPrices along, so zero-priced products
                // stay excluded when prices count.
                success = SolverFoundation.TrySolve(solver, target, products, isIgnoringPrices, out solutionNutrients, out blendProducts);
            }

            return success;
        }

        /// <summary>
        /// Each nutrient with an Any range becomes Equals with bounds 0, so a target of N 100 with
        /// S left as Any also requires S to be about 0.
        /// </summary>
        private static bool TrySolveUnpriced(ILinearBlendSolver solver, BlendSolverTarget target, List<BlendSolverProduct> products, out SolverNutrients solutionNutrients, out BindingList<BlendSolverProduct> blendProducts)
        {
            var variedTarget = new BlendSolverTarget(target.Minimum.GetShallowCopy(), target.Maximum.GetShallowCopy(), target.RangeType.GetShallowCopy());

            // The rewrite depends only on the target, so the first pass converts every Any and
            // later passes find none. An empty product list leaves the target unchanged.
            foreach (var p in products)
            {
                foreach (var pi in typeof(SolverNutrients).GetProperties())
                {
                    var rangeProperty = variedTarget.RangeType.GetType().GetProperty(pi.Name);
                    // The null check skips nutrient properties that have no matching range-type
                    // property.
                    if (rangeProperty != null && (BlendSolverRangeType)rangeProperty.GetValue(variedTarget.RangeType) == BlendSolverRangeType.Any)
                    {
                        rangeProperty.SetValue(variedTarget.RangeType, BlendSolverRangeType.Equals);
                        variedTarget.Minimum.GetType().GetProperty(pi.Name).SetValue(variedTarget.Minimum, 0);
                        variedTarget.Maximum.GetType().GetProperty(pi.Name).SetValue(variedTarget.Maximum, 0);
                    }
                }
            }

            // true keeps zero-priced products in and makes the objective minimise total amount.
            return SolverFoundation.TrySolve(solver, variedTarget, products, true, out solutionNutrients, out blendProducts);
        }
    }
}
