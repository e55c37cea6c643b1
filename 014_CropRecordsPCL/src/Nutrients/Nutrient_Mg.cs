/*
 * Magnesium, "Mg", flagged as a micronutrient. Its amounts are printed as rounded whole numbers
 * with group separators, for example 12.5 as "12".
 */
using System;

namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_Mg : Nutrient
    {
        public Nutrient_Mg()
        {
            this.NutrientName = "Magnesium";
            this.Abbrev = "Mg";
            this.MicroNutrient = true;
        }

        public override string FormatedDecimalPlaces(double quantity)
        {
            //round to whole number
            return Math.Round(quantity).ToString("N0");
        }
    }
}
