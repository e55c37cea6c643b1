/*
 * Turns user-entered nutrient constraints into pound amounts, and converts a solved application
 * rate into the default unit of the chosen blend or fertilizer. Both helpers are stateless. The
 * rate conversion reads the area unit to choose a metric or an imperial table, then switches on
 * the unit string.
 */
using JalmeDor.Core.Domain.BlendSolver;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;

namespace JalmeDor.Core.Domain.BlendCalculatorViewModelSupport
{
    public static class BlendCalculatorConverters
    {
        /// <summary>
        /// Unpacks the constraint's type and value and hands them to the overload below.
        /// </summary>
        public static double GetConstraintInPounds(BlendSolverNutrientConstraint constraint, double nutrientMinimum)
        {
            return GetConstraintInPounds(constraint.ConstraintType, constraint.Constraint, nutrientMinimum);
        }

        /// <summary>
        /// A Percent constraint is read as a share of nutrientMinimum, so 10 against a minimum of
        /// 200 gives 200 * 10 / 100 = 20 pounds. Every other type, including None and Error,
        /// returns the raw constraint value unchanged.
        /// </summary>
        public static double GetConstraintInPounds(BlendSolverConstaintType type, double constraint, double nutrientMinimum)
        {
            double constraintInPounds;
            if (type == BlendSolverConstaintType.Percent)
            {
                constraintInPounds = (nutrientMinimum * constraint) / 100.0;
            }
            else
            {
                constraintInPounds = constraint;
            }

            return constraintInPounds;
        }

        /// <summary>
        /// The identity cases show how the input is read: as kg/ha when the area unit is metric,
        /// and as lbs/ac otherwise. A blend takes precedence over the fertilizer for both the
        /// density and the default unit. With neither, the density falls back to 1.0 and the unit
        /// is null, which matches no case.
        /// </summary>
        public static double TranslateRateToFertilizerUnit(double inputRate, IBlend blend, IFertilizer fertilizer, string areaUnit)
        {
            var outputRate = inputRate;

            var isMetric = IFertilizer_Manager.IsMetric(areaUnit);
            var lbsPerGallon = blend != null ? IBlend_Manager.LbsPerImperialGallon(blend) : (fertilizer != null ? fertilizer.LbsPerImperialGallon() : 1.0);
            // A blend supplies one DefaultUnits value; only a fertilizer has separate metric and
            // imperial defaults.
            var defaultUnit = blend == null ? (isMetric ? fertilizer?.DefaultUnitsMetric : fertilizer?.DefaultUnits) : blend.DefaultUnits;

            if (isMetric)
            {
                switch (defaultUnit)
                {
                    // Metric input is in kg/ha, so dividing by 1000 gives tonnes: 2500 kg/ha
                    // becomes 2.5.
                    case "t/ha":
                        outputRate = inputRate / 1000;
                        break;
                    case "kg/ha":
                        outputRate = inputRate;
                        break;
                    case "lbs/ac":
                        outputRate = inputRate * 0.892179;
                        break;
                    case "gal/ac IMP":
                        outputRate = (inputRate * UnitConversion.LbsPerKg / lbsPerGallon) * 0.404686;   // Convert Kg to Gal then /ha to /ac
                        break;
                    case "gal/ac US":
                        outputRate = (inputRate * UnitConversion.LbsPerKg / (lbsPerGallon * 0.832674)) * 0.404686;  // Kg per Gal IMP divided by 0.832674 then /gal USA then /ha to /ac
                        break;
                    case "L/ha":
                        outputRate = (inputRate * UnitConversion.LbsPerKg / lbsPerGallon) * UnitConversion.L_PER_IMP_GAL;   // Convert Kg to Gal then Gal to L
                        break;
                    case "L/ac":
                        outputRate = (inputRate * UnitConversion.LbsPerKg / lbsPerGallon) * UnitConversion.L_PER_IMP_GAL * 0.404686;
                        break;
                    // An unrecognised or null unit leaves the rate as entered, though it is still
                    // rounded below.
                    default:
                        break;
                }
            }
            else
            {
                switch (defaultUnit)
                {
                    case "t/ha":
                        // Tonnes per hectare reuse the kg/ha factor and then divide by 1000.
                        outputRate = inputRate * 1.12085 / 1000;
                        break;
                    case "kg/ha":
                        outputRate = inputRate * 1.12085;
                        break;
                    case "lbs/ac":
                        outputRate = inputRate;
                        break;
                    case "gal/ac IMP":
                        outputRate = (inputRate / lbsPerGallon); // Convert lbs to Gal
                        break;
                    case "gal/ac US":
                        outputRate = (inputRate / (lbsPerGallon * 0.832674)); // Lbs per Gal IMP multiplied by 0.832674 then /gal USA
                        break;
                    case "L/ha":
                        outputRate = (inputRate / lbsPerGallon) * UnitConversion.L_PER_IMP_GAL * UnitConversion.AC_PER_HA; // Convert ac to ha
                        break;
                    case "L/ac":
                        outputRate = (inputRate / lbsPerGallon) * UnitConversion.L_PER_IMP_GAL;
                        break;
                    default:
                        break;
                }
            }

            // Math.Round with one digit rounds half to even by default, so 12.25 becomes 12.2 and
            // 12.75 becomes 12.8. A rate of 0.04 rounds to 0.
            return Math.Round(outputRate, 1);
        }
    }
}
