/*
 * Checks nutrient, method and unit names against a JSON schema that is read once into a single
 * shared instance. The schema comes from an embedded resource whose name ends with the schema file
 * name, or else from a file beside the assembly, and is turned into case-insensitive nutrient to
 * method to unit-list lookups. Validate tests the nutrient first, then the method, then the unit,
 * and returns at the first failure with a message and suggestions. If no schema could be loaded,
 * every combination is reported valid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Schema
{
    /// <summary>
    /// Validates nutrient/method/unit combinations against NutrientMethodUnitSchema.json
    /// </summary>
    public class NutrientMethodUnitValidator
    {
        /// <summary>
        /// Created on first read of Instance and kept for the life of the process, so the schema is
        /// parsed only once.
        /// </summary>
        private static NutrientMethodUnitValidator _instance;
        private static readonly object _lock = new object();

        public static NutrientMethodUnitValidator Instance
        {
            get
            {
                // The outer check avoids taking the lock once the instance exists. The inner check
                // stops two threads that both saw null from each running the constructor.
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                            _instance = new NutrientMethodUnitValidator();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Keys ignore case, so "nitrate-n" finds a "Nitrate-N" entry. The nested Methods
        /// dictionaries compare the same way.
        /// </summary>
        private readonly Dictionary<string, NutrientDefinition> _nutrients = new Dictionary<string, NutrientDefinition>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Becomes true only after a whole ParseSchema call returns. It stays false if neither
        /// source exists or anything throws.
        /// </summary>
        private bool _isLoaded;

        private NutrientMethodUnitValidator()
        {
            LoadSchema();
        }

        private void LoadSchema()
        {
            try
            {
                // Try to load from embedded resource first
                var assembly = Assembly.GetExecutingAssembly();
                // Matching on the suffix accepts any namespace prefix on the resource name; the
                // first match found is used.
                var resourceName = assembly.GetManifestResourceNames()
                    .FirstOrDefault(n => n.EndsWith("NutrientMethodUnitSchema.json"));

                if (resourceName != null)
                {
                    using (var stream = assembly.GetManifestResourceStream(resourceName))
                    {
                        if (stream != null)
                        {
                            using (var reader = new StreamReader(stream))
                            {
                                var json = reader.ReadToEnd();
                                ParseSchema(json);
                                _isLoaded = true;
                                // Returning here means the file fallback is tried only when no
                                // resource matched or its stream was null.
                                return;
                            }
                        }
                    }
                }

                // Fallback: try loading from file
                var assemblyPath = Path.GetDirectoryName(assembly.Location);
                // A null directory becomes an empty string, and Path.Combine then yields
                // SchemaFile on its own, resolved against the current directory.
                var schemaPath = Path.Combine(assemblyPath ?? "", ImportSoftCodedPaths.SchemaFile);
                
                if (File.Exists(schemaPath))
                {
                    var json = File.ReadAllText(schemaPath);
                    ParseSchema(json);
                    _isLoaded = true;
                }
            }
            catch (Exception)
            {
                // Schema not available - validation will be skipped
            }
        }

        /// <summary>
        /// Expected shape: a root "nutrients" object whose members are nutrient objects with
        /// optional "description" and "methods", each method holding optional "description" and a
        /// "units" string array. A root with no "nutrients" still counts as loaded, with no
        /// nutrients, so every nutrient then fails Validate as unknown.
        /// </summary>
        private void ParseSchema(string json)
        {
            using (var doc = JsonDocument.Parse(json))
            {
                var root = doc.RootElement;
                
                if (!root.TryGetProperty("nutrients", out var nutrientsElement))
                    return;

                foreach (var nutrientProp in nutrientsElement.EnumerateObject())
                {
                    var nutrientName = nutrientProp.Name;
                    var nutrientDef = new NutrientDefinition { Name = nutrientName };

                    // Get description
                    if (nutrientProp.Value.TryGetProperty("description", out var desc))
                        nutrientDef.Description = desc.GetString() ?? "";

                    // Get methods
                    if (nutrientProp.Value.TryGetProperty("methods", out var methodsElement))
                    {
                        foreach (var methodProp in methodsElement.EnumerateObject())
                        {
                            var methodName = methodProp.Name;
                            var methodDef = new MethodDefinition { Name = methodName };

                            // Get description
                            if (methodProp.Value.TryGetProperty("description", out var methodDesc))
                                methodDef.Description = methodDesc.GetString() ?? "";

                            // Get valid units
                            if (methodProp.Value.TryGetProperty("units", out var units))
                            {
                                // A "units" value that is not an array, or an element that is a
                                // number, throws. LoadSchema catches this, but nutrients parsed
                                // before the throw stay in the dictionary while IsLoaded remains
                                // false.
                                foreach (var unit in units.EnumerateArray())
                                {
                                    var unitValue = unit.GetString();
                                    if (!string.IsNullOrEmpty(unitValue))
                                        methodDef.ValidUnits.Add(unitValue);
                                }
                            }

                            // Assigning through the indexer means a later duplicate name replaces
                            // an earlier one. Because keys ignore case, "Olsen" and "olsen" count
                            // as the same method.
                            nutrientDef.Methods[methodName] = methodDef;
                        }
                    }

                    _nutrients[nutrientName] = nutrientDef;
                }
            }
        }

        /// <summary>
        /// Gets whether the schema was loaded successfully.
        /// If false, validation will be skipped.
        /// </summary>
        public bool IsLoaded => _isLoaded;

        /// <summary>
        /// Gets all known nutrients from the schema.
        /// </summary>
        public IEnumerable<string> GetNutrients() => _nutrients.Keys;

        /// <summary>
        /// Gets all valid methods for a given nutrient.
        /// </summary>
        public IEnumerable<string> GetMethodsForNutrient(string nutrient)
        {
            // The nutrient must not be null, since a dictionary lookup throws on a null key; an
            // unknown name gives an empty sequence.
            if (_nutrients.TryGetValue(nutrient, out var def))
                return def.Methods.Keys;
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Gets all valid units for a given nutrient+method combination.
        /// </summary>
        public IEnumerable<string> GetUnitsFor(string nutrient, string method)
        {
            if (_nutrients.TryGetValue(nutrient, out var nutrientDef) &&
                nutrientDef.Methods.TryGetValue(method, out var methodDef))
            {
                // Callers receive the stored unit list itself rather than a copy.
                return methodDef.ValidUnits;
            }
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Validates a nutrient/method/unit combination.
        /// </summary>
        /// <param name="nutrient">The nutrient name (e.g., "Nitrate-N", "Phosphorus")</param>
        /// <param name="method">The extraction method (e.g., "KCl", "Olsen", "Mehlich3")</param>
        /// <param name="unit">The unit (e.g., "ppm", "lbs/ac", "cmol/kg")</param>
        /// <returns>Validation result with IsValid and optional Message/Suggestions</returns>
        public ValidationResult Validate(string nutrient, string method, string unit)
        {
            // With no schema, even empty or null arguments pass.
            if (!_isLoaded)
            {
                return new ValidationResult
                {
                    IsValid = true,  // Skip validation if schema not loaded
                    Message = "Schema not loaded - validation skipped"
                };
            }

            // Check nutrient exists
            if (string.IsNullOrEmpty(nutrient))
            {
                return new ValidationResult
                {
                    IsValid = false,
                    Message = "Nutrient is required"
                };
            }

            // The exact lookup already ignores case, so a miss here means the spelling differs.
            // Suggestions are the nutrients that begin with the input, for example "Phos" suggests
            // "Phosphorus".
            if (!_nutrients.TryGetValue(nutrient, out var nutrientDef))
            {
                // Try case-insensitive match for suggestions
                var suggestions = _nutrients.Keys.Where(n => 
                    n.StartsWith(nutrient, StringComparison.OrdinalIgnoreCase)).ToList();
                
                return new ValidationResult
                {
                    IsValid = false,
                    Message = $"Unknown nutrient: '{nutrient}'",
                    Suggestions = suggestions
                };
            }

            // Check method exists for this nutrient
            if (string.IsNullOrEmpty(method))
            {
                return new ValidationResult
                {
                    IsValid = false,
                    Message = $"Method is required for {nutrient}"
                };
            }

            // On an unknown method, every method defined for that nutrient is offered as a
            // suggestion.
            if (!nutrientDef.Methods.TryGetValue(method, out var methodDef))
            {
                return new ValidationResult
                {
                    IsValid = false,
                    Message = $"Invalid method '{method}' for {nutrient}",
                    Suggestions = nutrientDef.Methods.Keys.ToList()
                };
            }

            // Check unit is valid for this nutrient+method
            if (string.IsNullOrEmpty(unit))
            {
                return new ValidationResult
                {
                    IsValid = false,
                    Message = $"Unit is required for {nutrient}/{method}"
                };
            }

            // Units are compared ignoring case, so "PPM" passes where the schema lists "ppm". On a
            // miss, Suggestions is the schema's own unit list for that method.
            if (!methodDef.ValidUnits.Contains(unit, StringComparer.OrdinalIgnoreCase))
            {
                return new ValidationResult
                {
                    IsValid = false,
                    Message = $"Invalid unit '{unit}' for {nutrient}/{method}",
                    Suggestions = methodDef.ValidUnits
                };
            }

            return new ValidationResult { IsValid = true };
        }

        /// <summary>
        /// Quick check if a combination is valid (no detailed message).
        /// </summary>
        public bool IsValid(string nutrient, string method, string unit)
        {
            // Shares Validate's rules, so this also returns true when no schema is loaded.
            return Validate(nutrient, method, unit).IsValid;
        }

        /// <summary>
        /// Holds one nutrient from the schema; it is keyed in _nutrients by the same name.
        /// </summary>
        private class NutrientDefinition
        {
            public string Name { get; set; } = "";
            public string Description { get; set; } = "";
            public Dictionary<string, MethodDefinition> Methods { get; } = new Dictionary<string, MethodDefinition>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// ValidUnits keeps the schema's array order and skips null or empty entries.
        /// </summary>
        private class MethodDefinition
        {
            public string Name { get; set; } = "";
            public string Description { get; set; } = "";
            public List<string> ValidUnits { get; } = new List<string>();
        }
    }

    /// <summary>
    /// Result of validating a nutrient/method/unit combination.
    /// </summary>
    public class ValidationResult
    {
        /// <summary>
        /// Message and Suggestions default to empty values, so results that set only IsValid never
        /// carry nulls.
        /// </summary>
        public bool IsValid { get; set; }
        public string Message { get; set; } = "";
        public List<string> Suggestions { get; set; } = new List<string>();
    }
}
