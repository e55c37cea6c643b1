/*
 * Parses the text a user types for a nutrient target or constraint into the solver's typed value,
 * after stripping all whitespace. A result left with the Error type and values of -1 marks input
 * that did not parse or was negative. ValidateNutrient tests the type, not the numbers.
 */
using JalmeDor.Core.Domain.BlendSolver;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace JalmeDor.Core.Domain.BlendCalculatorViewModelSupport
{
    public static class BlendCalculatorInputParser
    {
        /// <summary>
        /// Blank input gives None, "n%" gives Percent n, and a plain number gives Pounds. For
        /// example, " 15 % " becomes "15%" and then Percent 15, while "-3" or "abc" stay Error with
        /// -1.
        /// </summary>
        public static BlendSolverNutrientConstraint ParseConstraintInput(string value)
        {
            BlendSolverNutrientConstraint constraint = new BlendSolverNutrientConstraint(-1, BlendSolverConstaintType.Error);

            // Whitespace is removed everywhere, not only at the ends, so "1 000" reads as 1000.
            var cleanValue = value == null ? string.Empty : Regex.Replace(value, @"\s+", "");

            if (string.IsNullOrWhiteSpace(cleanValue))
            {
                constraint.ConstraintType = BlendSolverConstaintType.None;
            }
            else if (cleanValue.EndsWith("%"))
            {
                cleanValue = cleanValue.Remove(cleanValue.Length - 1, 1);
                // double.TryParse without a provider uses the current culture, so the accepted
                // decimal and thousands separators depend on the device settings.
                if (double.TryParse(cleanValue, out var percent))
                {
                    if (percent >= 0)
                    {
                        constraint.Constraint = percent;
                        constraint.ConstraintType = BlendSolverConstaintType.Percent;
                    }
                }
            }
            else
            {
                if (double.TryParse(cleanValue, out var pounds))
                {
                    if (pounds >= 0)
                    {
                        constraint.Constraint = pounds;
                        constraint.ConstraintType = BlendSolverConstaintType.Pounds;
                    }
                }
            }

            return constraint;
        }

        /// <summary>
        /// Blank input or "*" gives Any with bounds 0. "=n" gives Equals with minimum and maximum
        /// both n. "&gt;=n" or "&gt;n" gives GreaterThanOrEqual with maximum double.MaxValue. A
        /// bare number gives Standard with minimum and maximum both n.
        /// </summary>
        public static BlendSolverNutrientTarget ParseNutrientInput(string value)
        {
            BlendSolverNutrientTarget target = new BlendSolverNutrientTarget(-1, -1, BlendSolverRangeType.Error);

            var cleanValue = value == null ? string.Empty : Regex.Replace(value, @"\s+", "");

            if (string.IsNullOrWhiteSpace(cleanValue))
            {
                // "Any"
                target.Minimum = target.Maximum = 0;
                target.RangeType = BlendSolverRangeType.Any;
            }
            else if (cleanValue == "*")
            {
                // "Any"
                target.Minimum = target.Maximum = 0;
                target.RangeType = BlendSolverRangeType.Any;
            }
            else if (cleanValue.StartsWith("="))
            {
                // Only the leading "=" is dropped, so "==5" leaves "=5", which fails to parse and
                // stays Error.
                cleanValue = cleanValue.Substring(1);

                if (double.TryParse(cleanValue, out var equals))
                {
                    if (equals >= 0)
                    {
                        target.Minimum = target.Maximum = equals;
                        target.RangeType = BlendSolverRangeType.Equals;
                    }
                }
            }
            else if (cleanValue.StartsWith(">="))
            {
                cleanValue = cleanValue.Substring(2);

                if (double.TryParse(cleanValue, out var minimum))
                {
                    if (minimum >= 0)
                    {
                        target.Minimum = minimum;
                        target.Maximum = double.MaxValue;
                        target.RangeType = BlendSolverRangeType.GreaterThanOrEqual;
                    }
                }
            }
            else if (cleanValue.StartsWith(">"))
            {
                // This branch is reached only when the ">=" test above failed, and a strict ">" is
                // accepted as the same inclusive bound. If the two tests were swapped, ">=5" would
                // be cut to "=5", fail to parse and end as Error.
                cleanValue = cleanValue.Substring(1);

                if (double.TryParse(cleanValue, out var minimum))
                {
                    if (minimum >= 0)
                    {
                        target.Minimum = minimum;
                        target.Maximum = double.MaxValue;
                        target.RangeType = BlendSolverRangeType.GreaterThanOrEqual;
                    }
                }
            }
            else
            {
                // Any other input must parse as a non-negative number; "<5", for example, fails
                // and stays Error.
                if (double.TryParse(cleanValue, out var standard))
                {
                    if (standard >= 0)
                    {
                        target.Minimum = target.Maximum = standard;
                        target.RangeType = BlendSolverRangeType.Standard;
                    }
                }
            }

            return target;
        }
    }
}
