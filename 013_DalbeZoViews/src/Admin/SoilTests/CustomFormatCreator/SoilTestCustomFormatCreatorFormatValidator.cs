/*
 * Checks the shape of a parsed custom format, returning the first problem as a message or null
 * when it passes. The format needs a non-empty "columns" array, at least one non-null entry, and
 * at least one entry whose "nutrient" is a non-empty string, so a format made only of role columns
 * is rejected.
 */
using System.Linq;
using System.Text.Json.Nodes;

namespace DalbeZo.Views.Admin.SoilTests.CustomFormatCreator;

internal static class SoilTestCustomFormatCreatorFormatValidator
{
  public static string? ValidateFormatStructure(JsonNode formatNode)
  {
    // AsArray and GetValue<string> throw when "columns" is not an array or a field is not a
    // string, instead of returning a message.
    var columnsNode = formatNode["columns"]?.AsArray();
    if (columnsNode == null || columnsNode.Count == 0)
      return "Format has no columns defined";

    int validCount = 0;
    for (int i = 0; i < columnsNode.Count; i++)
    {
      var colNode = columnsNode[i];
      if (colNode == null) continue;

      var header = colNode["header"]?.GetValue<string>() ?? colNode["primaryHeader"]?.GetValue<string>();
      var role = colNode["role"]?.GetValue<string>();
      var nutrient = colNode["nutrient"]?.GetValue<string>();

      validCount++;
    }

    if (validCount == 0)
      return "No valid columns in format";

    // Check if any column has a nutrient (measurement column)
    var hasNutrientColumn = columnsNode.Any(c => !string.IsNullOrEmpty(c?["nutrient"]?.GetValue<string>()));
    if (!hasNutrientColumn)
      return "Format has no measurement columns (no nutrients defined) - AI may have misunderstood the data";

    return null; // Valid
  }
}
