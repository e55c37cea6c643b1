/*
 * Checks a product list before a priced solve. One method names the products priced at zero; the
 * other checks that all price units are either liquid or non-liquid. Both skip null entries.
 */
using JalmeDor.Core.Domain.BlendSolver;
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace JalmeDor.Core.Domain.BlendCalculatorViewModelSupport
{
    public static class BlendCalculatorPriceManager
    {
        /// <summary>
        /// Builds a comma-separated list, so products A and C at price 0 give "A, C". Returns true
        /// when that list is not blank.
        /// </summary>
        public static bool IsMissingPrices(List<BlendSolverProduct> solverProducts, out string missingPrices)
        {
            missingPrices = string.Empty;

            foreach (var p in solverProducts)
            {
                if (p != null && p.Nutrients.Price == 0)
                {
                    if (string.IsNullOrWhiteSpace(missingPrices))
                    {
                        missingPrices += p.Name;
                    }
                    else
                    {
                        missingPrices += ", " + p.Name;
                    }
                }
            }

            return !string.IsNullOrWhiteSpace(missingPrices);
        }

        /// <summary>
        /// The first non-null product sets the expected liquid flag, and any later mismatch returns
        /// false at once. An empty or all-null list counts as consistent.
        /// </summary>
        public static bool IsProductPriceUnitConsistent(List<BlendSolverProduct> solverProducts)
        {
            var isConsistent = true;

            bool? isLiquid = null;

            foreach (var p in solverProducts)
            {
                if (p != null)
                {
                    if (isLiquid == null)
                    {
                        isLiquid = IProductPrice_Manager.IsProductPriceUnitLiquid(p.PriceUnit);
                    }
                    else
                    {
                        if (isLiquid != IProductPrice_Manager.IsProductPriceUnitLiquid(p.PriceUnit))
                        {
                            isConsistent = false;
                            break;
                        }
                    }
                }
            }

            return isConsistent;
        }
    }
}
