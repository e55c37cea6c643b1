/*
 * Reads and writes a format column's Unit as a plain JSON string. A string token becomes a
 * FixedUnitSource, and a FixedUnitSource is written back as its Unit text, so a round trip keeps
 * the unit.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models
{
    /// <summary>
    /// JSON converter for Unit property.
    /// Deserializes string values (e.g., "Unit": "ppm") as FixedUnitSource.
    /// </summary>
    public class UnitSourceConverter : JsonConverter<UnitSource?>
    {
        public override UnitSource? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
                return null;

            if (reader.TokenType == JsonTokenType.String)
            {
                // The resulting Unit text is what FormatColumn.MapsTo uses, so "ppm" gives a key
                // ending in _ppm.
                var unitString = reader.GetString();
                return new FixedUnitSource { Unit = unitString ?? string.Empty };
            }

            // Numbers, objects and arrays throw here, so a nested value such as {"Unit":"ppm"}
            // fails deserialization.
            throw new JsonException($"Unexpected token type for UnitSource: {reader.TokenType}. Unit must be a string value.");
        }

        public override void Write(Utf8JsonWriter writer, UnitSource? value, JsonSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            if (value is FixedUnitSource fixedUnit)
            {
                writer.WriteStringValue(fixedUnit.Unit);
            }
            else
            {
                // Any other UnitSource subclass has no JSON form and throws.
                throw new JsonException($"Unknown UnitSource type: {value.GetType().Name}");
            }
        }
    }
}
