/*
 * Builds a field description of the form farm_field with all whitespace removed, using only the
 * first run of digits in the field name when there is one.
 */
using System;
using System.Text.RegularExpressions;

namespace JalmeDor.Core.GIS.SamplePointsCreators.Polygrids
{
    public static class PolygridsFieldDescriptionCreator
    {
        /// <summary>
        /// For example, "North Farm" and "Field 12B" give "NorthFarm_12". A field name with no
        /// digits is kept whole without its spaces.
        /// </summary>
        public static string GetFieldDescription(string farmName, string fieldName)
        {
            string fieldDescription = $"{Sanitize(farmName)}_";

            if (TryExtractFieldNumber(fieldName, out int fieldNumber))
            {
                fieldDescription += fieldNumber.ToString();
            }
            else
            {
                fieldDescription += Sanitize(fieldName);
            }

            return fieldDescription;
        }

        private static bool TryExtractFieldNumber(string input, out int number)
        {
            number = 0;

            if (string.IsNullOrWhiteSpace(input))
            {
                return false;
            }

            Match match = Regex.Match(input, @"\d+");

            // A digit run too long for int fails TryParse, so the sanitized field name is used
            // instead.
            if (match.Success && int.TryParse(match.Value, out int parsedNumber))
            {
                number = parsedNumber;
                return true;
            }

            return false;
        }

        private static string Sanitize(string input)
        {
            // A null name becomes empty, so a null farm name still yields a leading underscore.
            if (input == null)
            {
                return string.Empty;
            }

            return Regex.Replace(input, @"\s+", "");
        }
    }
}
