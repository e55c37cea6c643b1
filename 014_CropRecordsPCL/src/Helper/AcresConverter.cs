/*
 * Converts area values between acres and hectares and picks the unit labels to show for a given
 * area unit setting.
 */
using System;

namespace CropRecordsPCL.Helper
{
    public static class AcresConverter
    {
        public static double ConvertUnits(double acres, string acresUnitFrom, string acresUnitTo)
        {
            // The unit names are compared case-insensitively. Matching units return the value
            // unchanged.
            if (acresUnitFrom.ToLower() == acresUnitTo.ToLower())
            {
                return Convert.ToDouble(acres);
            }

            if (acresUnitFrom.ToLower() == "acres" && acresUnitTo.ToLower() == "hectares")
            {
                // For example, 10 acres × 0.404686 gives 4.04686 hectares.
                return Convert.ToDouble(acres) * .404686;
            }

            if (acresUnitFrom.ToLower() == "hectares" && acresUnitTo.ToLower() == "acres")
            {
                return Convert.ToDouble(acres) * 2.4710538146717;
            }

            // Any other pair of unit names falls through to this fixed return value.
            return 100000000;
        }

        public static string AcresUnitHeading(string acresUnit)
        {
            // Unlike ConvertUnits and AcresUnitToYieldGoalUnits, this check is case-sensitive.
            // Only the exact string "hectares" picks the metric label; anything else gives the
            // acre form.
            return acresUnit == "hectares" ? "Hectares" : "Acres";
        }

        public static string AcresUnitHeadingShort(string acresUnit)
        {
            return acresUnit == "hectares" ? "ha" : "Acres";
        }

        public static string AcresUnitAbbreviation(string acresUnit)
        {
            return acresUnit == "hectares" ? "ha" : "ac";
        }

        public static string AcresUnitToYieldGoalUnits(string acresUnit)
        {
            return acresUnit.ToLower() == "hectares" ? "kg/ha" : "bu/ac";
        }

        public static string AcresUnitToWeightPerArea(string acresUnit)
        {
            return acresUnit == "hectares" ? "kg/ha" : "lb/ac";
        }
    }
}
