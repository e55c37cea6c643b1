/*
 * Converts soil-test nutrient values held as text into pounds, using the sampled depth (end minus
 * start, in inches) times 0.3 times the ppm value. Each public method chooses between passing a
 * value through unchanged and converting a ppm value, and returns an empty string when neither
 * applies.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.NutrientPPM
{
    public class NutrientWeightPerAcreCalculator
    {
        public static string ConvertNutrientToPounds(string nutrient, string unit, double sampleStartInInches, double sampleEndInInches)
        {
            string nutrientInLbs = string.Empty;
            // A blank unit means the value is taken as already in pounds and returned as given,
            // even if it is not a number.
            if (string.IsNullOrWhiteSpace(unit))
            {
                nutrientInLbs = nutrient;
            }
            else if (ConvertNumbers.IsPositiveDecimal(nutrient))
            {
                // Any non-blank unit is treated as ppm. For example, a 0 to 6 inch sample at 20
                // ppm gives 6 × 0.3 × 20 = 36.
                nutrientInLbs = ConvertPPMNutrientToPoundsEvdaRaMethod(sampleEndInInches - sampleStartInInches, double.Parse(nutrient)).ToString();
            }
            return nutrientInLbs;
        }

        public static string GetNutrientInPounds(string nutrientInLbs, string nutrientInPPM, double sampleStartInInches, double sampleEndInInches)
        {
            string lbsNutrient = string.Empty;
            // A usable pounds value wins; the ppm value is only converted when the pounds value is
            // not a positive decimal.
            if (ConvertNumbers.IsPositiveDecimal(nutrientInLbs))
            {
                lbsNutrient =  nutrientInLbs;
            }
            else if (ConvertNumbers.IsPositiveDecimal(nutrientInPPM))
            {
                lbsNutrient =  ConvertPPMNutrientToPoundsEvdaRaMethod(sampleEndInInches - sampleStartInInches,  double.Parse(nutrientInPPM)).ToString();
            }
            return lbsNutrient;
        }

        public static string GetNutrientInPoundsFromQuantityAndUnit(string nutrient, string nutrientUnit, double sampleStartInInches, double sampleEndInInches)
        {
            string lbsNutrient = string.Empty;
            // The match is exact and case-sensitive, and text that is not numeric gives an empty
            // string.
            if (nutrientUnit == "ppm")
            {
                double nutrientInPPM;
                // Unlike the positive-decimal checks elsewhere, zero or negative ppm values are
                // accepted and converted here.
                if (double.TryParse(nutrient, out nutrientInPPM))
                {
                    lbsNutrient = ConvertPPMNutrientToPoundsEvdaRaMethod(sampleEndInInches - sampleStartInInches, nutrientInPPM).ToString();
                }
            }
            else if (ConvertNumbers.IsPositiveDecimal(nutrient))
            {
                lbsNutrient = nutrient;
            }
            return lbsNutrient;
        }

        private static double ConvertPPMNutrientToPoundsEvdaRaMethod(double depthOfSoilTestInInches, double nutrientInPPM)
        {
            // Pounds equal depth times 0.3 times ppm, so a zero or reversed depth gives zero or a
            // negative result.
            return (depthOfSoilTestInInches * .3) * nutrientInPPM;
        }

        private static double ConvertPPMNutrientToPoundsNormalMethod(double depthOfSoilTestInInches, double nutrientInPPM)
        {
            return depthOfSoilTestInInches / 3 * nutrientInPPM;
        }
    }
}
