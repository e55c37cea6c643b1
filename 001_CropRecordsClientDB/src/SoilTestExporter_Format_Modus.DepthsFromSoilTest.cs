using System;
using System.Collections.Generic;
using System.Dynamic;

namespace CropRecordsClientDB
{
    public static partial class SoilTestExporter_Format_Modus
    {
        // Helper: Create ExpandoObject for a depth with nutrients as children
        private static ExpandoObject GenerateElement_Depths(SoilTest soilTest)
        {
            dynamic result = new ExpandoObject();
            result.Depth = new List<ExpandoObject>();

            dynamic soilTestDepth1 = GenerateElement_Depth(1);
            dynamic soilTestDepth2 = GenerateElement_Depth(2);

            // Convert the SoilTest object to Depth and Nutrients - Depth is stored twice with different "depth" value
            ConvertSoilTest(soilTestDepth1, soilTestDepth2, soilTest);

            //Only add entry if there are any nutrients included
            if (soilTestDepth1.NutrientResults.NutrientResult.Count > 0) result.Depth.Add(soilTestDepth1);
            // A depth whose properties were all skipped or unhandled is never added, so the result
            // may hold one depth, two, or an empty list.
            if (soilTestDepth2.NutrientResults.NutrientResult.Count > 0) result.Depth.Add(soilTestDepth2);
            
            return result;
        }

        /// <summary>
        /// Create nutrientResult-like Expando with all soilTest properties in according format.
        /// </summary>
        /// <param name="soilTestDepth1">Will receive all properties for Depth 1</param>
        /// <param name="soilTestDepth2">Will receive all properties for Depth 2</param>
        /// <param name="soilTest">Contains all SoilTest property data</param>
        private static void ConvertSoilTest(dynamic soilTestDepth1, dynamic soilTestDepth2, SoilTest soilTest)
        {
            //Using reflections to get all properties in a custom SoilTest object
            foreach (var soilPropertyInfo in soilTest.GetType().GetProperties())
            {
                //If SoilTest data type is nullable, the actual type is available with Nullable.GetUnderlyingType
                var type = Nullable.GetUnderlyingType(soilPropertyInfo.PropertyType) ?? soilPropertyInfo.PropertyType;
                // Read as text so one positive-decimal check covers every numeric property type; a
                // null property gives null here and is skipped by that check.
                var dataValue = soilPropertyInfo.GetValue(soilTest, null)?.ToString();

                //If data type GUID = skip record ID
                //If value is not a proper decimal number record is skipped
                if (type == typeof(Guid) || !CropRecordsPCL.Helper.ConvertNumbers.IsPositiveDecimal(dataValue))
                    continue;

                // Matches on the exact property name, so the case differs by property ("pH" vs
                // "PH_SubSoil"); a renamed property falls to the default branch and is only
                // logged.
                switch (soilPropertyInfo.Name)
                {
                    //Soil properties assigned to Depth 1
                    case "pH":
                        //"AddElement" is custom to work with dynamic objects
                        soilTestDepth1.AddElement("pH", dataValue, "pH");
                        break;

                    //Soil properties assigned to Depth 1
                    case "pH_Buffer":
                        // Buffer pH goes out under the code "BpH" but keeps the unit "pH", so it
                        // sits beside plain pH in depth 1.
                        soilTestDepth1.AddElement("BpH", dataValue, "pH");
                        break;

                    //Soil properties assigned to Depth 2
                    case "PH_SubSoil":
                        // Subsoil pH reuses the code "pH" and is told apart from topsoil pH only
                        // by going into depth 2.
                        soilTestDepth2.AddElement("pH", dataValue, "pH");
                        break;

                    //Soil properties assigned to Depth 1
                    case "B":
                        soilTestDepth1.AddElement("B", dataValue, "ppm");
                        break;

                    // Any other positive numeric property, such as a field with no mapping yet, is
                    // left out of the export and only logged.
                    default:
                        WriteLogEntry("Unhandled soil test property: " + soilPropertyInfo.Name);
                        break;
                }
            }
        }
    }
}
