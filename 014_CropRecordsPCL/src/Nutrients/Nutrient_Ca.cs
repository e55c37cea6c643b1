/*
 * Calcium, "Ca", flagged as a micronutrient. Its amounts are printed as rounded whole numbers with
 * group separators, for example 1234.6 as "1,235".
 */
using System;

namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_Ca : Nutrient
    {
        public Nutrient_Ca()
        {
            this.NutrientName = "Calcium";
            this.Abbrev = "Ca";
            this.MicroNutrient = true;
        }

        public override string FormatedDecimalPlaces(double quantity)
        {
            //round to whole number
            return Math.Round(quantity).ToString("N0");
        }

    }
}
