/*
 * Picks a single phosphorus reading from a soil test by checking the method-specific fields in a
 * fixed order and returning the first one that ConvertNumbers.IsPositiveDecimal accepts, paired
 * with a short method label.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.SoilTest.NutrientsSummary
{
    public class PConsolidator
    {
        /// <summary>
        /// Evaluates the passed soil test nutrient properties for the available Phosphorus test type. Uses a fallback strategy
        /// to find the first available positive decimal value when more than one is present. 
        /// </summary>
        /// <param name="soilTest"></param>
        /// <returns></returns>
        public static (string phosphorusValue, string phosphorusMethod ) GetConsolidatedP(ISoilTestProperties soilTest)
        {
            string p = string.Empty;
            string method = string.Empty;

            // The order of these checks sets the priority, and later fields are never consulted
            // once one passes. For example, if P_Colwell fails the check and P_Olsen holds "12",
            // the result is ("12", "Olsen").
            if (ConvertNumbers.IsPositiveDecimal(soilTest.P_Colwell))
            {
                p = soilTest.P_Colwell;
                method = "Colwell";
            }
            else if (ConvertNumbers.IsPositiveDecimal(soilTest.P_Olsen))
            {
                p = soilTest.P_Olsen;
                method = "Olsen";
            }
            else if (ConvertNumbers.IsPositiveDecimal(soilTest.BrayP1_ppm))
            {
                p = soilTest.BrayP1_ppm;
                method = "Bray";
            }
            else if (ConvertNumbers.IsPositiveDecimal(soilTest.P_Mehlich_3))
            {
                p = soilTest.P_Mehlich_3;
                method = "M3";
            }
            else if (ConvertNumbers.IsPositiveDecimal(soilTest.P_Kelowna))
            {
                p = soilTest.P_Kelowna;
                method = "Kelowna";
            }
            else if (ConvertNumbers.IsPositiveDecimal(soilTest.P_Mehlich_2))
            {
                p = soilTest.P_Mehlich_2;
                method = "M2";
            }
            else if (ConvertNumbers.IsPositiveDecimal(soilTest.P))
            {
                // The generic P field is the last resort and carries no method label.
                p = soilTest.P;
                method = string.Empty;
            }
            else
            {
                // When no field passes, callers get two empty strings rather than nulls.
                p = string.Empty;
                method = string.Empty;
            }

            // The value is returned as its original string, not parsed or reformatted.
            return (p,method);
        }
    }
}
