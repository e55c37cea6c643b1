/*
 * Lists the nutrient names the calculator offers and checks a typed nutrient value. The names come
 * from the double properties of SolverNutrients, read by reflection, and the check comes from
 * BlendCalculatorInputParser.
 */
using JalmeDor.Core.Domain.BlendSolver;
using CropRecordsPCL.Models;
using System.ComponentModel;
using System.Reflection;

namespace JalmeDor.Core.Domain.BlendCalculatorViewModelSupport
{
    public static class BlendCalculatorNutrientManager
    {
        public static BindingList<string> GetNutrientsList()
        {
            var nutrients = new BindingList<string>();
            var properties = typeof(SolverNutrients).GetProperties();
            foreach (var pi in properties)
            {
                // Price is also a double but is excluded, so only the other double properties are
                // listed.
                if (pi.PropertyType == typeof(double) && pi.Name != "Price")
                {
                    nutrients.Add(pi.Name);
                }
            }
            return nutrients;
        }

        public static string ValidateNutrient(string nutrientValue)
        {
            var input = BlendCalculatorInputParser.ParseNutrientInput(nutrientValue);

            var result = string.Empty;
            // Only an Error range produces the message; an empty string means the input is
            // accepted.
            if (input.RangeType == BlendSolver.BlendSolverRangeType.Error)
                result = "Invalid format. Must be a positive number, '*' or blank (for any value), '=' or '>=' followed by a positive number.";
            return result;
        }
    }
}
