/*
 * Supplies the date nutrient zone rates are loaded for: noon on June 15 of the planting's crop
 * year, ignoring the field.
 */
using System;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
    [SRDISingletonAsInterfaces]
    public class YPPNutrientMapsDateCalculator : IYPPNutrientMapsDateCalculator
    {
        public DateTime FigureOutTheDateToBaseTheNutrientsOn(IField field, ICropPlanting cropPlanting)
        {
            return new DateTime(cropPlanting.CropYear, 06, 15, 12, 00, 00);
        }
    }
}
