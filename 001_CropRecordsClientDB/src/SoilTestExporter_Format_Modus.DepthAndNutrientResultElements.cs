/*
 * Builds dynamic depth records whose nutrient results are appended through an AddElement delegate
 * stored on each depth. Each result is created with a fixed test ID and value type, plus a
 * ValueDesc that carries only a nil attribute.
 */
namespace CropRecordsClientDB
{
    public static partial class SoilTestExporter_Format_Modus
    {
        // Generates element @Depth
        private static dynamic GenerateElement_Depth(int id)
        {
            dynamic depth = new System.Dynamic.ExpandoObject();

            // Generates attribute @DepthID
            SetAttribute(depth, "@DepthID", id);
            {
                // The container and its list are created up front so AddElement can append
                // straight away, and results keep the order of the AddElement calls.
                depth.NutrientResults = new System.Dynamic.ExpandoObject();
                depth.NutrientResults.NutrientResult = new System.Collections.Generic.List<System.Dynamic.ExpandoObject>();
            }

            // Adds a @NutrientResult element to the depth
            depth.AddElement = new System.Action<string, dynamic, string>((string element, dynamic value, string valueUnit) =>
            {
                // The lambda captures this depth, so each depth's AddElement fills only its own
                // list.
                depth.NutrientResults.NutrientResult.Add(SoilTestExporter_Format_Modus.GenerateElement_NutrientResult(element, value, valueUnit));
            });

            return depth;
        }

        // Generates element @NutrientResult
        private static System.Dynamic.ExpandoObject GenerateElement_NutrientResult(string element, dynamic value, string valueUnit)
        {
            dynamic nutrientResult = new System.Dynamic.ExpandoObject();
            nutrientResult.Element = element;
            nutrientResult.Value = value;
            nutrientResult.ValueUnit = valueUnit;
            // Every result gets this same test ID and value type, whatever the input.
            nutrientResult.ModusTestID = "S-UNKNOWN.00";
            nutrientResult.ValueType = "Measured";

            // Generates element @ValueDesc
            nutrientResult.ValueDesc = new System.Dynamic.ExpandoObject();
            // ValueDesc gets no content, only this attribute.
            SetAttribute(nutrientResult.ValueDesc, "@xsi:nil", "true");

            return (System.Dynamic.ExpandoObject)(nutrientResult);
        }
    }
}
