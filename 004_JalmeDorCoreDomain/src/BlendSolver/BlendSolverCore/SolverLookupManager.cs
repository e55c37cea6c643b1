/*
 * Flattens the solver's nutrient and range-type objects into dictionaries keyed by property name,
 * so other code can look values up by a nutrient's name. Both methods read the public properties
 * of the declared type by reflection and keep only values of the expected type.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Reflection;

namespace JalmeDor.Core.Domain.BlendSolver.BlendSolverCore
{
    public static class SolverLookupManager
    {
        /// <summary>
        /// Properties that are not double are left out. A property N holding 120 becomes the entry
        /// "N" → 120.
        /// </summary>
        public static Dictionary<string, double> GetNutrientsLookup(SolverNutrients nutrients)
        {
            var nutrientsLookup = new Dictionary<string, double>();

            var properties = typeof(SolverNutrients).GetProperties();
            foreach (var pi in properties)
            {
                var value = pi.GetValue(nutrients);

                if (value is double dv)
                {
                    nutrientsLookup.Add(pi.Name, dv);
                }
            }

            return nutrientsLookup;
        }

        /// <summary>
        /// Properties of any other type are skipped, so callers that index the result by a missing
        /// name get a KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, BlendSolverRangeType> GetRangeTypeLookup(BlendSolverNutrientsRangeType nutrientsRangeType)
        {
            var nutrientsRangeTypeLookup = new Dictionary<string, BlendSolverRangeType>();

            var properties = typeof(BlendSolverNutrientsRangeType).GetProperties();
            foreach (var pi in properties)
            {
                var value = pi.GetValue(nutrientsRangeType);

                if (value is BlendSolverRangeType dv)
                {
                    nutrientsRangeTypeLookup.Add(pi.Name, dv);
                }
            }

            return nutrientsRangeTypeLookup;
        }
    }
}
