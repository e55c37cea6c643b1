using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace CropRecordsPCL.Helper.SettingsDictionaryHelpers
{
    /// <summary>
    /// Extension methods over a settings dictionary whose keys address nested JSON objects with
    /// colon-separated paths, e.g. "Map:Layer:Opacity".
    /// </summary>
    public static class SettingsDictionaryExtentions
    {
        /// <summary>
        /// Get Value from Dictionary; if it does not exist the default value is returned
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="extensions"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T GetValue<T>(this Dictionary<string, JsonElement> extensions, string key, T defaultValue = default)
        {
            // The first segment is a dictionary key and each later segment is a property name
            // inside the JSON object reached so far.
            string[] keys = key.Split(':');
            JsonElement current;
            bool found = false;

            // Try to find the value by navigating through nested JSON objects
            if (extensions.TryGetValue(keys[0], out current))
            {
                found = true;
                // Navigate through nested levels
                for (int i = 1; i < keys.Length && found; i++)
                {
                    // Navigation stops at the first segment whose parent is not an object or lacks
                    // that property, and the default is then returned.
                    if (current.ValueKind == JsonValueKind.Object && current.TryGetProperty(keys[i], out current))
                    {
                        // Continue navigation
                    }
                    else
                    {
                        found = false;
                    }
                }
            }

            if (!found)
            {
                return defaultValue;
            }

            // Convert the JsonElement to the requested type
            return ConvertJsonElement<T>(current, defaultValue);
        }

        /// <summary>
        /// Set Value in Dictionary
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="extensions"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SetValue<T>(this Dictionary<string, JsonElement> extensions, string key, T value)
        {
            string[] keys = key.Split(':');
            string rootKey = keys[0];

            // If the key is simple (no colons), set it directly
            if (keys.Length == 1)
            {
                JsonElement jsonElement = JsonSerializer.SerializeToElement(value);
                extensions[rootKey] = jsonElement;
                return;
            }

            // Handle nested structure
            string[] remainingKeys = [.. keys.Skip(1)];

            // Get existing value or create new object
            JsonElement existingRootElement;
            JsonElement rootElement = extensions.TryGetValue(rootKey, out existingRootElement) &&
                                     existingRootElement.ValueKind == JsonValueKind.Object
                                     ? existingRootElement
                                     : JsonSerializer.SerializeToElement(new { });

            // Navigate through the nested structure
            JsonElement updatedRoot = SetNestedValue(rootElement, remainingKeys, value);

            // Update the dictionary
            extensions[rootKey] = updatedRoot;
        }

        /// <summary>
        /// Rebuilds the whole root object as plain dictionaries, writes the value, then serializes
        /// it back, because a JsonElement cannot be modified in place.
        /// </summary>
        private static JsonElement SetNestedValue<T>(JsonElement rootElement, string[] keys, T value)
        {
            // Convert the element to a dictionary for easier manipulation
            Dictionary<string, object> dictionary = JsonElementToDictionary(rootElement);

            // Navigate through all keys except the last one
            Dictionary<string, object> current = dictionary;
            for (int i = 0; i < keys.Length - 1; i++)
            {
                // A missing intermediate segment is created as an empty object.
                if (!current.ContainsKey(keys[i]))
                {
                    current[keys[i]] = new Dictionary<string, object>();
                }
                else if (current[keys[i]] is not Dictionary<string, object>)
                {
                    // A non-object intermediate value is replaced by an empty object, so whatever
                    // scalar or array was stored at that path is discarded.
                    current[keys[i]] = new Dictionary<string, object>();
                }
                current = (Dictionary<string, object>)current[keys[i]];
            }

            // Set the value at the last key
            current[keys[^1]] = value;

            // Convert back to JsonElement
            return JsonSerializer.SerializeToElement(dictionary);
        }

        private static Dictionary<string, object> JsonElementToDictionary(JsonElement element)
        {
            if (element.ValueKind != JsonValueKind.Object)
            {
                return [];
            }

            Dictionary<string, object> result = [];
            foreach (JsonProperty property in element.EnumerateObject())
            {
                result[property.Name] = JsonElementToObject(property.Value);
            }
            return result;
        }

        /// <summary>
        /// Every JSON number becomes a decimal, so a number outside decimal range throws here and
        /// aborts SetValue.
        /// </summary>
        private static object JsonElementToObject(JsonElement element)
        {
            return element.ValueKind switch
            {
                JsonValueKind.Object => JsonElementToDictionary(element),
                JsonValueKind.Array => element.EnumerateArray().Select(JsonElementToObject).ToArray(),
                JsonValueKind.String => element.GetString(),
                JsonValueKind.Number => element.GetDecimal(),
                JsonValueKind.True => true,
                JsonValueKind.False => false,
                JsonValueKind.Null => null,
                _ => element.GetRawText() // fallback for any other types
            };
        }

        /// <summary>
        /// Any conversion failure, such as the wrong value kind or an int overflow, yields the
        /// default rather than throwing.
        /// </summary>
        private static T ConvertJsonElement<T>(JsonElement element, T defaultValue)
        {
            try
            {
                // Handle common types
                if (typeof(T) == typeof(string))
                    return (T)(object)element.GetString();

                // A nullable target still reads through GetInt32, so a stored JSON null throws and
                // returns the default instead of a null.
                if (typeof(T) == typeof(int) || typeof(T) == typeof(int?))
                    return (T)(object)element.GetInt32();

                if (typeof(T) == typeof(bool) || typeof(T) == typeof(bool?))
                    return (T)(object)element.GetBoolean();

                if (typeof(T) == typeof(double) || typeof(T) == typeof(double?))
                    return (T)(object)element.GetDouble();

                if (typeof(T) == typeof(decimal) || typeof(T) == typeof(decimal?))
                    return (T)(object)element.GetDecimal();

                // For complex objects, use JSON deserialization
                return JsonSerializer.Deserialize<T>(element.GetRawText());
            }
            catch
            {
                return defaultValue;
            }
        }
        #region Static Helper Methods

        /// <summary>
        /// Get Settings Dictionary from JSON string
        /// </summary>
        /// <param name="settingsJson"></param>
        /// <returns></returns>
        public static Dictionary<string, JsonElement> GetSettingsJsonDictionary(string settingsJson)
        {
            // A null or empty string gives an empty dictionary. Malformed JSON also gives an empty
            // dictionary, which silently drops the stored settings.
            if (string.IsNullOrEmpty(settingsJson))
            {
                return [];
            }
            try
            {
                // The literal "null" deserializes to null, so callers can still receive null from
                // this method.
                return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(settingsJson);
            }
            catch (JsonException)
            {
                return [];
            }
        }

        /// <summary>
        /// Get Settings JSON from Dictionary
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static string GetSettingsJson(Dictionary<string, JsonElement> settings)
        {
            // An empty or null dictionary serializes to an empty string, which
            // GetSettingsJsonDictionary reads back as empty.
            if (settings == null || settings.Count == 0)
            {
                return "";
            }
            // The camel-case naming policy applies to the object properties of nested values.
            // Dictionary keys are written unchanged because no DictionaryKeyPolicy is set.
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
                WriteIndented = true
            };
            return JsonSerializer.Serialize(settings, options);
        }
        #endregion
    }
}
