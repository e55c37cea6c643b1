/*
 * Picks the date that nutrient maps are based on, for a field and a crop planting.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
    public interface IYPPNutrientMapsDateCalculator
    {
        DateTime FigureOutTheDateToBaseTheNutrientsOn(IField field, ICropPlanting cropPlanting);
    }
}
