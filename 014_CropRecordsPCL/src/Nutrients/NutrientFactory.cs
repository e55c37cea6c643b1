/*
 * Looks up a nutrient instance by its abbreviation. The lookup dictionary is built on first use
 * from every Nutrient the reflection helper returns.
 */
using System.Collections.Generic;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Nutrients
{
    public static class NutrientFactory
    {
        private static Dictionary<string, Nutrient> _NutrientDictionary;

        private static Dictionary<string, Nutrient> NutrientDictionary
        {
            get
            {
                if (_NutrientDictionary == null)
                {
                    _NutrientDictionary = new Dictionary<string, Nutrient>();
                    var allNutrients = ReflectionHelper.GetEnumerableOfType<Nutrient>();
                    foreach (var nutrient in allNutrients)
                    {
                        // Abbreviations must be unique, because Dictionary.Add throws
                        // ArgumentException on a repeated key.
                        _NutrientDictionary.Add(nutrient.Abbrev, nutrient);
                    }
                }

                return _NutrientDictionary;
            }
        }

        /// <summary>
        /// Returns null for an unknown abbreviation. Matching is case-sensitive, so "n" and "N" are
        /// different keys.
        /// </summary>
        public static Nutrient GetNutrient(string nutrientAbbreviation)
        {
            if (!NutrientDictionary.ContainsKey(nutrientAbbreviation))
            {
                return null;
            }

            return NutrientDictionary[nutrientAbbreviation];
        }
    }
}
