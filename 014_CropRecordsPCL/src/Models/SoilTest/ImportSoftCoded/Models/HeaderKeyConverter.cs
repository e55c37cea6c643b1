using System.Text.Json;
using System.Text.Json.Serialization;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models
{
    /// <summary>
    /// JSON converter for Header property that accepts both string and array formats.
    /// String format: "HeaderName" becomes ["HeaderName"]
    /// Array format: ["Line1", "Line2"] stays as ["Line1", "Line2"]
    /// </summary>
    public class HeaderKeyConverter : JsonConverter<List<string>>
    {
        /// <summary>
        /// A JSON null token is neither a string nor an array, so it throws instead of giving a
        /// null Header.
        /// </summary>
        public override List<string> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.String)
            {
                // String format: wrap in list
                var str = reader.GetString();
                // A null string is stored as "", so Header never holds null entries.
                return new List<string> { str ?? string.Empty };
            }
            else if (reader.TokenType == JsonTokenType.StartArray)
            {
                // Array format: read all strings
                var list = new List<string>();
                // Tokens that are not strings, such as numbers or nested arrays, are skipped
                // silently. An empty array gives an empty list, and PrimaryHeader then throws on
                // access.
                while (reader.Read())
                {
                    if (reader.TokenType == JsonTokenType.EndArray)
                        break;
                    if (reader.TokenType == JsonTokenType.String)
                        list.Add(reader.GetString() ?? string.Empty);
                }
                return list;
            }

            throw new JsonException($"Expected string or array for header, got {reader.TokenType}");
        }

        public override void Write(Utf8JsonWriter writer, List<string> value, JsonSerializerOptions options)
        {
            // A one-item list is written back as a plain string, so the JSON can differ from the
            // input while reading back to the same list. An empty list is written as [].
            if (value.Count == 1)
            {
                // Single element: write as string
                writer.WriteStringValue(value[0]);
            }
            else
            {
                // Multiple elements: write as array
                writer.WriteStartArray();
                foreach (var v in value)
                    writer.WriteStringValue(v);
                writer.WriteEndArray();
            }
        }
    }
}
