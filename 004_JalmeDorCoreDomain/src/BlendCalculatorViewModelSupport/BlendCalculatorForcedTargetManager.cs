/*
 * Searches for a loosened copy of a nutrient target that the solver can satisfy when the exact
 * target cannot be met. It collects the constrained nutrients and lists every non-empty subset of
 * them, smallest first. For each of ten growing variance multiples, it widens the Standard-range
 * nutrients in each subset and then calls SolverStandard.TrySolve. The first target that solves is
 * returned through the out parameter. Equals and GreaterThanOrEqual nutrients are never widened.
 */
using JalmeDor.Core.Domain.BlendSolver;
using JalmeDor.Core.Domain.BlendSolver.BlendSolverCore;
using CropRecordsPCL.Models;
using BlendSolverRangeType = JalmeDor.Core.Domain.BlendSolver.BlendSolverRangeType;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace JalmeDor.Core.Domain.BlendCalculatorViewModelSupport
{
    public static class BlendCalculatorForcedTargetManager
    {
        /// <summary>
        /// At most 10 × (2^n − 1) solves run, where n is the number of constrained nutrients, so
        /// three nutrients allow 70. Only the widened target is handed back; the nutrients and
        /// products from the successful solve are not returned. On failure the out value holds the
        /// last target tried, or null when no nutrient is constrained.
        /// </summary>
        public static bool TryGetVariedTargetForForcedSolution(ILinearBlendSolver solver, BlendSolverTarget target, List<BlendSolverProduct> products, bool isIgnoringPrices, out BlendSolverTarget variedTarget)
        {
            // Holds the base widening amount for each nutrient, keyed by property name.
            var defaulVarience = SolverLookupManager.GetNutrientsLookup(SolverNutrients.GetDefaultVariance());
            var nutrientKeys = GetNutrientsToSolveFor(target);

            // After the reversal, bit 0 of each subset refers to the last key collected.
            nutrientKeys.Reverse();

            // Smallest subsets come first, so single nutrients are loosened before pairs, and
            // pairs before larger groups.
            var bitsetsInOrder = GetOrderedBitSets(nutrientKeys.Count);

            var retVal = false;
            variedTarget = null;
            SolverNutrients solutionNutrients;
            BindingList<BlendSolverProduct> blendProducts;

            // The outer loop raises the widening size and the inner loop tries every subset at
            // that size. At the first multiple, every subset is therefore tried before any
            // nutrient is widened further.
            for (int iMultiple = 0; iMultiple < 10; iMultiple++)
            {
                foreach (var bitset in bitsetsInOrder)
                {
                    // Each attempt builds a new target and reads its minimums, maximums and range
                    // types into lookups before any property is changed.
                    variedTarget = new BlendSolverTarget(target.Minimum.GetShallowCopy(), target.Maximum.GetShallowCopy(), target.RangeType.GetShallowCopy());
                    var minimums = SolverLookupManager.GetNutrientsLookup(variedTarget.Minimum);
                    var maximums = SolverLookupManager.GetNutrientsLookup(variedTarget.Maximum);
                    var rangeTypes = SolverLookupManager.GetRangeTypeLookup(variedTarget.RangeType);

                    for (int i = 0; i < nutrientKeys.Count; i++)
                    {
                        var key = nutrientKeys[i];

                        // Tests bit i. Subset 5 (binary 101), for example, selects keys 0 and 2.
                        if ((bitset >> i) % 2 == 1)
                        {
                            switch (rangeTypes[key])
                            {
                                // These range types stay as they are even when selected, so
                                // subsets that differ only in such bits repeat an earlier attempt.
                                case BlendSolverRangeType.Equals:
                                case BlendSolverRangeType.GreaterThanOrEqual:
                                    break;
                                case BlendSolverRangeType.Standard:
                                    // The variance grows with the square of the multiple. With a
                                    // base of 5 and iMultiple 2, the variance is 5 × 9 = 45, so a
                                    // target of 100 becomes the range 55 to 145.
                                    var variance = defaulVarience[key] * (iMultiple + 1) * (iMultiple + 1);

                                    // Writes by property name through reflection, so each key must
                                    // name a double property on the nutrient objects.
                                    variedTarget.Minimum.GetType().GetProperty(key).SetValue(variedTarget.Minimum, minimums[key] - variance);
                                    variedTarget.Maximum.GetType().GetProperty(key).SetValue(variedTarget.Maximum, maximums[key] + variance);
                                    break;
                                case BlendSolverRangeType.Error:
                                default:
                                    throw new NotSupportedException();
                            }
                        }
                    }

                    // A success sets retVal, which stops both loops.
                    if (SolverStandard.TrySolve(solver, variedTarget, products, isIgnoringPrices, out solutionNutrients, out blendProducts))
                    {
                        retVal = true;
                        break;
                    }
                }

                if (retVal) break;
            }


            return retVal;
        }

        /// <summary>
        /// Returns the names of range-type properties that are neither Any nor Error; these are the
        /// nutrients whose bounds the search may vary.
        /// </summary>
        private static List<string> GetNutrientsToSolveFor(BlendSolverTarget target)
        {
            var rangedProperties = typeof(BlendSolverNutrientsRangeType).GetProperties();
            var nutrientKeys = new List<string>();
            foreach (var pi in rangedProperties)
            {
                var value = pi.GetValue(target.RangeType);

                if (value is BlendSolverRangeType rangeType)
                {
                    if (rangeType != BlendSolverRangeType.Any && rangeType != BlendSolverRangeType.Error)
                    {
                        nutrientKeys.Add(pi.Name);
                    }
                }
            }

            return nutrientKeys;
        }

        /// <summary>
        /// Orders every non-zero mask of totalBits bits by its count of set bits, then by value.
        /// For three bits the result is 1, 2, 4, 3, 5, 6, 7. Zero bits yields an empty list.
        /// </summary>
        private static List<int> GetOrderedBitSets(int totalBits)
        {
            // Set up buckets, one for each possible count of set bits
            List<int>[] buckets = new List<int>[totalBits + 1];
            for (int i = 0; i < buckets.Length; i++)
            {
                buckets[i] = new List<int>();
            }

            // Go through all possible bitsets (skip 0), placing each into the bucket for its count of set bits
            for (int i = 1; i < (int)Math.Pow(2, totalBits); i++)
            {
                var sum = 0;
                for (int j = 0; j < totalBits; j++)
                {
                    if ((i >> j) % 2 == 1)
                    {
                        sum++;
                    }
                }

                // The bucket index is the number of set bits counted just above.
                buckets[sum].Add(i);
            }

            var orderedBitSets = new List<int>();
            for (int i = 0; i < buckets.Length; i++)
            {
                foreach (var b in buckets[i])
                {
                    orderedBitSets.Add(b);
                }
            }

            return orderedBitSets;
        }
    }
}
