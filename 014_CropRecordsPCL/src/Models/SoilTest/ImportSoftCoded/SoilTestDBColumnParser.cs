    using System.Linq;
namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded
{
using System;
using System.Collections.Generic;


/// <summary>
/// Parses SoilTestDBColumnEnum to create nutrient/method/unit options
/// </summary>
public static class SoilTestDBColumnParser
{
    // Parsed lists
    private static List<string> _roles;
    /// <summary>
    /// Nutrient names in first-seen order during parsing, sorted alphabetically at the end of
    /// ParseEnum.
    /// </summary>
    private static List<string> _nutrients;
    /// <summary>
    /// Keyed case-insensitively; each list holds one entry per distinct method/unit/qualifier
    /// triple.
    /// </summary>
    private static Dictionary<string, List<NutrientMethodUnit>> _nutrientOptions;
    /// <summary>
    /// Role columns come first, in roleColumns order, followed by every nutrient column whose name
    /// parsed.
    /// </summary>
    private static List<SoilTestDBColumnInfo> _allColumns;

    // Unit types that are text-based (not numeric)
    private static readonly HashSet<string> _textUnits = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "Class", "Munsell", "Type"
    };

    // Equivalent unit groups (first is preferred "display" unit)
    private static readonly List<HashSet<string>> _unitEquivalences = new List<HashSet<string>>
    {
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "ppm", "mg/kg" },
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "ppb", "ug/kg", "µg/kg" },
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "meq", "meq/100g", "cmol/kg", "cmol", "meq/100 g" },
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Percent", "%", "percent", "pct" },
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "gcm3", "g/cm3", "g/cc" },
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "dS/m", "mmhos/cm", "mS/cm" }
    };

    // Equivalent method groups
    private static readonly List<HashSet<string>> _methodEquivalences = new List<HashSet<string>>
    {
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Mehlich3", "M3", "Mehlich-3", "Mehlich III", "Mehlich 3" },
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Mehlich2", "M2", "Mehlich-2", "Mehlich II", "Mehlich 2" },
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Mehlich1", "M1", "Mehlich-1", "Mehlich I", "Mehlich 1" },
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Bray1", "Bray-1", "Bray I", "Bray 1", "BrayP1" },
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Bray2", "Bray-2", "Bray II", "Bray 2", "BrayP2" },
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "1to1Water", "1:1", "1:1 Water", "1to1", "Water" },
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "NH4OAc", "NA4OAc", "AmmAc", "Ammonium Acetate", "AmmoniumAcetate", "NH4-OAc", "Amm Ac" }
    };


    /// <summary>
    /// Checks if a unit is numeric (can have CF applied)
    /// </summary>
    public static bool IsUnitNumeric(string unit)
        {
            // A null or empty unit counts as numeric, so a missing unit never blocks applying a
            // correction factor.
            if (string.IsNullOrEmpty(unit))
                return true; // Default to numeric

            // Matching is case-insensitive, so "class" and "CLASS" are both treated as text units.
            return !_textUnits.Contains(unit);
        }

    // Static constructor - parses enum on first use
    static SoilTestDBColumnParser()
    {
        // Every static list is filled here, before any member is used; if parsing throws, the type
        // fails to initialize and every later call fails too.
        ParseEnum();
    }

    /// <summary>
    /// Get all equivalent units for a given unit (including itself)
    /// </summary>
    public static IEnumerable<string> GetEquivalentUnits(string unit)
    {
        // Always return the original first (preferred for validation)
        yield return unit;

        // A unit belongs to at most one group in practice; the break stops at the first group that
        // contains it.
        foreach (var group in _unitEquivalences)
        {
            // A unit in no group yields only itself, so an unknown unit is still tried as written.
            if (group.Contains(unit))
            {
                foreach (var equiv in group)
                {
                    // Skips the caller's own spelling, which was already yielded first, so it is
                    // not tried twice.
                    if (!string.Equals(equiv, unit, StringComparison.OrdinalIgnoreCase))
                        yield return equiv;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Get all equivalent methods for a given method (including itself)
    /// </summary>
    public static IEnumerable<string> GetEquivalentMethods(string method)
    {
        // Always return the original first
        yield return method;

        // Works the same way as GetEquivalentUnits: the caller's spelling comes first, then the
        // rest of its group.
        foreach (var group in _methodEquivalences)
        {
            // An unknown method yields only itself.
            if (group.Contains(method))
            {
                foreach (var equiv in group)
                {
                    if (!string.Equals(equiv, method, StringComparison.OrdinalIgnoreCase))
                        yield return equiv;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Normalize a unit to its canonical form
    /// </summary>
    public static string NormalizeUnit(string unit)
    {
        // Null and empty come back unchanged rather than being mapped to a group.
        if (string.IsNullOrEmpty(unit))
            return unit;

        foreach (var group in _unitEquivalences)
        {
            // First() returns the group's first element in enumeration order; HashSet does not
            // guarantee insertion order, so the canonical form depends on enumeration.
            if (group.Contains(unit))
                return group.First();
        }

        return unit;
    }

    /// <summary>
    /// Normalize a method to its canonical form
    /// </summary>
    public static string NormalizeMethod(string method)
    {
        // Null and empty come back unchanged.
        if (string.IsNullOrEmpty(method))
            return method;

        foreach (var group in _methodEquivalences)
        {
            if (group.Contains(method))
                return group.First();
        }

        return method;
    }


    /// <summary>
    /// Get all role columns
    /// </summary>
    public static IReadOnlyList<string> Roles => _roles;

    /// <summary>
    /// Get all unique nutrient names
    /// </summary>
    public static IReadOnlyList<string> Nutrients => _nutrients;

    /// <summary>
    /// Get all method/unit combinations for a specific nutrient
    /// </summary>
    public static IReadOnlyList<NutrientMethodUnit> GetOptionsForNutrient(string nutrient)
    {
        // Returns an empty list instead of null for an unknown nutrient, so callers can iterate
        // without a check.
        if (_nutrientOptions.TryGetValue(nutrient, out var options))
            return options;
        return Array.Empty<NutrientMethodUnit>();
    }

    /// <summary>
    /// Get all columns (roles and nutrients)
    /// </summary>
    public static IReadOnlyList<SoilTestDBColumnInfo> AllColumns => _allColumns;

    /// <summary>
    /// Find matching column for a nutrient/method/unit combination
    /// </summary>
    public static SoilTestDBColumn? FindMatch(string nutrient, string method, string unit)
    {
        // Get equivalents
        var unitEquivalents = GetEquivalentUnits(unit).ToList();
        // Both lists are materialized because each one is enumerated several times across the
        // fallback passes.
        var methodEquivalents = GetEquivalentMethods(method).ToList();

        // Try all combinations (exact first, then equivalents)
        foreach (var u in unitEquivalents)
        {
            // The unit loop is outer, so a column with the exact unit and an equivalent method
            // wins over one with an equivalent unit and the exact method.
            foreach (var m in methodEquivalents)
            {
                // Exact match for nutrient, method, unit (no qualifier)
                var match = _allColumns
                    .Where(c => !c.IsRole &&
                                string.IsNullOrEmpty(c.Qualifier) &&
                                string.Equals(c.Nutrient, nutrient, StringComparison.OrdinalIgnoreCase) &&
                                string.Equals(c.Unit, u, StringComparison.OrdinalIgnoreCase) &&
                                string.Equals(c.Method, m, StringComparison.OrdinalIgnoreCase))
                    .Select(c => (SoilTestDBColumn?)c.Column)
                    .FirstOrDefault();

                // Qualified columns (name containing "__") are never matched; they can only be
                // chosen through GetOptionsForNutrient.
                if (match != null)
                    return match;
            }
        }

        // Fallback: try to find any match for nutrient and unit with different method (UNK)
        foreach (var u in unitEquivalents)
        {
            // Second pass keeps the unit and accepts a column whose method is literally "UNK".
            var match = _allColumns
                .Where(c => !c.IsRole &&
                            string.IsNullOrEmpty(c.Qualifier) &&
                            string.Equals(c.Nutrient, nutrient, StringComparison.OrdinalIgnoreCase) &&
                            string.Equals(c.Unit, u, StringComparison.OrdinalIgnoreCase) &&
                            string.Equals(c.Method, "UNK", StringComparison.OrdinalIgnoreCase))
                .Select(c => (SoilTestDBColumn?)c.Column)
                .FirstOrDefault();

            if (match != null)
                return match;
        }

        // Fallback: try to find any match for nutrient and method with different unit
        foreach (var m in methodEquivalents)
        {
            // Third pass keeps the method and accepts a column whose unit is literally "UNK".
            var match = _allColumns
                .Where(c => !c.IsRole &&
                            string.IsNullOrEmpty(c.Qualifier) &&
                            string.Equals(c.Nutrient, nutrient, StringComparison.OrdinalIgnoreCase) &&
                            string.Equals(c.Method, m, StringComparison.OrdinalIgnoreCase) &&
                            string.Equals(c.Unit, "UNK", StringComparison.OrdinalIgnoreCase))
                .Select(c => (SoilTestDBColumn?)c.Column)
                .FirstOrDefault();

            if (match != null)
                return match;
        }

        // Final fallback: just nutrient with UNK unit and UNK method
        var anyMatch = _allColumns
            .Where(c => !c.IsRole &&
                        string.IsNullOrEmpty(c.Qualifier) &&
                        string.Equals(c.Nutrient, nutrient, StringComparison.OrdinalIgnoreCase) &&
                        string.Equals(c.Method, "UNK", StringComparison.OrdinalIgnoreCase) &&
                        string.Equals(c.Unit, "UNK", StringComparison.OrdinalIgnoreCase))
            .Select(c => (SoilTestDBColumn?)c.Column)
            .FirstOrDefault();

        // Null when the nutrient has no unqualified column at all, including no UNK/UNK one.
        return anyMatch != null ? anyMatch : null;
    }

    /// <summary>
    /// Get a flattened list of roles and nutrients for dropdown (roles first)
    /// </summary>
    public static List<RoleOrNutrientOption> GetRoleAndNutrientOptions()
    {
        // Roles are listed before nutrients so that picking a role sits at the top of a dropdown.
        var options = new List<RoleOrNutrientOption>();

        // Add roles first
        foreach (var role in _roles)
        {
            // Square brackets in DisplayName only mark the entry as a role; Value keeps the bare
            // enum name.
            options.Add(new RoleOrNutrientOption
            {
                DisplayName = $"[{role}]",  // Brackets to distinguish roles
                Value = role,
                IsRole = true
            });
        }

        // Add nutrients
        foreach (var nutrient in _nutrients)
        {
            options.Add(new RoleOrNutrientOption
            {
                DisplayName = nutrient,
                Value = nutrient,
                IsRole = false
            });
        }

        return options;
    }

    /// <summary>
    /// Splits the enum into a fixed set of role columns and nutrient columns whose names follow
    /// Nutrient_Method_Unit[__Qualifier].
    /// </summary>
    private static void ParseEnum()
    {
        _roles = new List<string>();
        _nutrients = new List<string>();
        _nutrientOptions = new Dictionary<string, List<NutrientMethodUnit>>(StringComparer.OrdinalIgnoreCase);
        // Every field is reassigned here, so each starts out empty and a fresh parse never
        // inherits entries.
        _allColumns = new List<SoilTestDBColumnInfo>();

        // Identify roles (non-nutrient columns)
        var roleColumns = new[]
        {
            SoilTestDBColumn.NotImported,
            SoilTestDBColumn.SampleName,
            SoilTestDBColumn.LabNumber,
            SoilTestDBColumn.SampleDepth,
            SoilTestDBColumn.SampleDepthStart,
            SoilTestDBColumn.SampleDepthEnd,
            SoilTestDBColumn.SamplingDate,
            SoilTestDBColumn.TestUnits,
            SoilTestDBColumn.ZoneID,
            SoilTestDBColumn.LayerID,
            SoilTestDBColumn.SampleID,
            SoilTestDBColumn.TestPackage,
            SoilTestDBColumn.SoilTestImportID,
            SoilTestDBColumn.CropStage,
            SoilTestDBColumn.Crop,
            SoilTestDBColumn.Yield_Target
        };

        // A role name never goes through ParseColumnName, so it never gains Nutrient, Method or
        // Unit values.
        foreach (var col in roleColumns)
        {
            _roles.Add(col.ToString());
            _allColumns.Add(new SoilTestDBColumnInfo
            {
                Column = col,
                Name = col.ToString(),
                IsRole = true
            });
        }

        // Parse remaining columns as nutrient measurements
        foreach (SoilTestDBColumn col in Enum.GetValues(typeof(SoilTestDBColumn)))
        {
            // Needed because some role names, such as Yield_Target, would otherwise be read as
            // nutrient columns.
            if (roleColumns.Contains(col))
                continue;

            var name = col.ToString();
            var parsed = ParseColumnName(name);
            // A name with fewer than three underscore parts is dropped without notice and cannot
            // be found by FindMatch.
            if (parsed == null)
                continue;

            _allColumns.Add(new SoilTestDBColumnInfo
            {
                Column = col,
                Name = name,
                Nutrient = parsed.Nutrient,
                Method = parsed.Method,
                Unit = parsed.Unit,
                Qualifier = parsed.Qualifier,
                IsRole = false
            });

            // Track unique nutrients
            if (!_nutrients.Contains(parsed.Nutrient))
                _nutrients.Add(parsed.Nutrient);

            // Add to nutrient options
            if (!_nutrientOptions.ContainsKey(parsed.Nutrient))
                _nutrientOptions[parsed.Nutrient] = new List<NutrientMethodUnit>();

            // The option keeps its enum column, so the first column for a given triple is the one
            // reported for it.
            var option = new NutrientMethodUnit
            {
                Nutrient = parsed.Nutrient,
                Method = parsed.Method,
                Unit = parsed.Unit,
                Qualifier = parsed.Qualifier,
                Column = col
            };

            // Comparison is ordinal and case-sensitive, so "ppm" and "PPM" count as separate
            // options.
            if (!_nutrientOptions[parsed.Nutrient].Any(o => 
                o.Method == option.Method && 
                o.Unit == option.Unit && 
                o.Qualifier == option.Qualifier))
            {
                _nutrientOptions[parsed.Nutrient].Add(option);
            }
        }

        // Sorting uses the current culture's string comparison, not ordinal order.
        _nutrients.Sort();
    }

    /// <summary>
    /// Example: "P_Bray1_ppm__Dry" gives nutrient P, method Bray1, unit ppm, qualifier Dry;
    /// "Ca_Mg_M3_ppm" gives nutrient "Ca_Mg".
    /// </summary>
    private static ParsedColumnName ParseColumnName(string name)
    {
        // Handle qualifier: XXX_Method_Unit__Qualifier
        string qualifier = null;
        // The split count of 2 keeps any later "__" inside the qualifier.
        var qualParts = name.Split(new[] { "__" }, 2, StringSplitOptions.None);
        if (qualParts.Length == 2)
        {
            name = qualParts[0];
            qualifier = qualParts[1];
        }

        // Split by underscore: Nutrient_Method_Unit
        var parts = name.Split('_');
        // Returns null when there are fewer than three parts, because a method and a unit cannot
        // both be taken from the name.
        if (parts.Length < 3)
            return null;

        // Unit is always last, Method is second-to-last, Nutrient is the rest
        var unit = parts[parts.Length - 1];
        var method = parts[parts.Length - 2];
        // The nutrient may itself contain underscores; only the last two parts are fixed as method
        // and unit.
        var nutrient = string.Join("_", parts.Take(parts.Length - 2));

        return new ParsedColumnName
        {
            Nutrient = nutrient,
            Method = method,
            Unit = unit,
            Qualifier = qualifier
        };
    }

    /// <summary>
    /// A temporary holder for the four parts of one column name.
    /// </summary>
    private class ParsedColumnName
    {
        public string Nutrient { get; set; }
        public string Method { get; set; }
        public string Unit { get; set; }
        public string Qualifier { get; set; }
    }
}
}
