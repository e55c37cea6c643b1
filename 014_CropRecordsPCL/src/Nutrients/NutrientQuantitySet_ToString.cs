/*
 * Formats a nutrient set as text: an "N-P-K-S" grade in whole numbers, optionally followed by " +
 * " and a comma-separated list of the non-zero nutrients flagged as micronutrients. With
 * micronutrients included, 46 N and 150 Ca would give "46-0-0-0 + 150Ca".
 */
using System;
using System.Linq;

namespace CropRecordsPCL.Nutrients
{
    public static class NutrientQuantitySet_ToString
    {
        public static string NPKSString(this NutrientQuantitySet nutrientQuantitySet)
        {
            return nutrientQuantitySet.NPKS(false);

        }

        public static string NPKSWithMicroNutrientsString(this NutrientQuantitySet nutrientQuantitySet)
        {
            return nutrientQuantitySet.NPKS(true);
        }

        /// <summary>
        /// The grade part is always present; the micronutrient part is empty when it is not wanted
        /// or when there is nothing to list.
        /// </summary>
        private static string NPKS(this NutrientQuantitySet nutrientQuantitySet, bool includeMicroNutrients)
        {
            //NPKSValue
            var NPKS_Value = GetNPKSOnly(nutrientQuantitySet);

            var MicroNutrientValue = GetMicroNutrientsOnly(nutrientQuantitySet, includeMicroNutrients);

            return NPKS_Value + MicroNutrientValue;
        }

        /// <summary>
        /// Nutrients that are not found stay at 0, and non-micronutrients other than N, P, K and S,
        /// such as pH, are ignored. Math.Round rounds halves to the nearest even number, so 2.5
        /// becomes 2 and 3.5 becomes 4.
        /// </summary>
        private static string GetNPKSOnly(NutrientQuantitySet nutrientQuantitySet)
        {

            //get the parts from the NutrientQuantitySet
            double N = 0;
            double P = 0;
            double K = 0;
            double S = 0;

            // If two entries share an abbreviation, the later entry overwrites the earlier value.
            foreach (var nutrientQuantity in nutrientQuantitySet.NutrientQuantities.Where(t => !t.Nutrient.MicroNutrient))
            {
                var key = nutrientQuantity.Nutrient.Abbrev;

                switch (key)
                {
                    case "N":
                        N = nutrientQuantity.Quantity.Value;
                        break;

                    case "P":
                        P = nutrientQuantity.Quantity.Value;
                        break;

                    case "K":
                        K = nutrientQuantity.Quantity.Value;
                        break;

                    case "S":
                        S = nutrientQuantity.Quantity.Value;
                        break;
                }

            }

            //join the parts together with the "-"
            string npsk = $"{(int)Math.Round(N)}-{(int)Math.Round(P)}-{(int)Math.Round(K)}-{(int)Math.Round(S)}";

            return npsk;
        }

        private static string GetMicroNutrientsOnly(NutrientQuantitySet nutrientQuantitySet, bool includeMicroNutrients)
        {
            // Callers that want only the grade get an empty string, and no " + " is added.
            if (!includeMicroNutrients)
            {
                return "";
            }

            var microNutrients = nutrientQuantitySet.NutrientQuantities.Where(t => t.Nutrient.MicroNutrient);

            var temp = new System.Collections.Generic.List<string>();
            foreach (var microNutrient in microNutrients)
            {
                // Zero amounts are left out of the list.
                if (microNutrient.Quantity.Value != 0)
                {
                    temp.Add($"{microNutrient.Nutrient.FormatedDecimalPlaces(microNutrient.Quantity.Value)}{microNutrient.Nutrient.Abbrev}");
                }
            }

            // Returning early here keeps a trailing " + " off the text when every micronutrient is
            // zero.
            if (! temp.Any())
            {
                return "";
            }

            // Each amount is formatted by its own nutrient class and followed by the nutrient's
            // abbreviation.
            return " + " + String.Join(", ", temp);
        }
    }
}
