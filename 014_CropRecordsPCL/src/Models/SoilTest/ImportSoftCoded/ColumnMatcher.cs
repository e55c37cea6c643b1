using System;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded
{
    /// <summary>
    /// Result of matching import columns to a SoilTestProperties DB column.
    /// </summary>
    public class ColumnMatchResult
    {
        public required string Nutrient { get; set; }
        public string? Method { get; set; }
        public required string Unit { get; set; }
        public string? Qualifier { get; set; }
        public SoilTestDBColumn? MatchedColumn { get; set; }
        public string? MappedTo { get; set; }
        public MatchType MatchType { get; set; }
        /// <summary>
        /// MatchedColumn is nullable, so a match is counted by presence, not by the enum value.
        /// </summary>
        public bool IsMatched => MatchedColumn.HasValue;
    }

    /// <summary>
    /// Maps a list of nutrient/method/unit/qualifier columns to SoilTestProperties DB columns.
    /// Provides the entry point for import flows.
    /// Match priority: exact → UNK unit fallback → UNK method fallback → UNK both → no match.
    /// Format convention: {Nutrient}_{Method}_{Unit}[__Qualifier]
    /// </summary>
    public static class ColumnMatcher
    {
        /// <summary>
        /// Matches a single import column supplied by SoilTestFormatInterpretation method. Case insensitive.
        /// </summary>
        public static ColumnMatchResult Match(string nutrient, string? method, string unit,string? qualifier = null)
        {
            // Only a null method becomes UNK; an empty method stays empty and builds a key like
            // "N__ppm".
            string effectiveMethod = method ?? "UNK";
            // An empty or null unit becomes UNK, unlike method.
            string effectiveUnit = string.IsNullOrEmpty(unit) ? "UNK" : unit;

            // 1. Exact match
            var exactKey = BuildMapsTo(nutrient, effectiveMethod, effectiveUnit, qualifier);
            var result = new ColumnMatchResult
            {
                Nutrient = nutrient,
                Method = method,
                Unit = unit,
                Qualifier = qualifier,
                MatchType = MatchType.NoMatch
            };

            // The enum name parse is case-insensitive, so "p_colwell_ppm" matches P_Colwell_ppm.
            if (TryParseEnum(exactKey, out var col))
            {
                result.MatchedColumn = col;
                result.MappedTo = exactKey;
                result.MatchType = MatchType.Exact;
                return result;
            }

            // 2. Unit fallback: Nutrient_Method_UNK[__Qualifier]
            var unitFallback = BuildMapsTo(nutrient, effectiveMethod, "UNK", qualifier);
            // Skipped when the key equals the exact key, for example when the unit was already
            // UNK, to avoid repeating a failed parse.
            if (unitFallback != exactKey && TryParseEnum(unitFallback, out var col2))
            {
                result.MatchedColumn = col2;
                result.MappedTo = unitFallback;
                result.MatchType = MatchType.UnitFallback;
                return result;
            }

            // 3. Method fallback: Nutrient_UNK_Unit[__Qualifier]
            var methodFallback = BuildMapsTo(nutrient, "UNK", effectiveUnit, qualifier);
            // Unit fallback comes first, so a known method with an unknown unit wins over an
            // unknown method with a known unit.
            if (methodFallback != exactKey && TryParseEnum(methodFallback, out var col3))
            {
                result.MatchedColumn = col3;
                result.MappedTo = methodFallback;
                result.MatchType = MatchType.MethodFallback;
                return result;
            }

            // 4. Both fallback: Nutrient_UNK_UNK[__Qualifier]
            var bothFallback = BuildMapsTo(nutrient, "UNK", "UNK", qualifier);
            // The qualifier is always kept, so a qualified column never falls back to the
            // unqualified one.
            if (bothFallback != exactKey && TryParseEnum(bothFallback, out var col4))
            {
                result.MatchedColumn = col4;
                result.MappedTo = bothFallback;
                result.MatchType = MatchType.BothFallback;
                return result;
            }

            // 5. No match
            return result;
        }

        /// <summary>
        /// Matches and throws if no column found (for cases where UNK is impossible).
        /// </summary>
        public static ColumnMatchResult MatchOrThrow(string nutrient, string method, string unit, string? qualifier = null)
        {
            var result = Match(nutrient, method, unit, qualifier);
            if (!result.IsMatched)
            {
                // Rebuilds the exact key only for the message. The shown key matches the one Match
                // tried.
                var exactKey = BuildMapsTo(nutrient, method ?? "UNK", string.IsNullOrEmpty(unit) ? "UNK" : unit, qualifier);
                throw new InvalidOperationException($"No SoilTestDBColumn match found for '{exactKey}'. Tried fallbacks: unit→UNK, method→UNK, both→UNK.");
            }
            return result;
        }

        private static string BuildMapsTo(string nutrient, string method, string unit, string? qualifier)
        {
            // Keys follow the SoilTestDBColumn enum names, for example "P_Colwell_ppm" or
            // "P_Colwell_ppm__Qualifier".
            var key = $"{nutrient}_{method}_{unit}";
            if (!string.IsNullOrEmpty(qualifier))
                key += $"__{qualifier}";
            return key;
        }

        private static bool TryParseEnum(string value, out SoilTestDBColumn column)
        {
            // Enum.TryParse also accepts numeric strings, but keys always contain underscores, so
            // they never parse as numbers.
            return System.Enum.TryParse<SoilTestDBColumn>(value, ignoreCase: true, out column);
        }
    }
}
