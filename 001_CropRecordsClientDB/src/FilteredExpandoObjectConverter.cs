/*
 * Serializes an ExpandoObject as a plain dictionary after dropping every member whose value is a
 * delegate, so attached methods stay out of the JSON output.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Converters;

namespace CropRecordsClientDB
{
    public class FilteredExpandoObjectConverter : ExpandoObjectConverter
    {

        /// <summary>
        /// ExpandoObjectConverter reports that it cannot write, so this must be true for WriteJson
        /// to run.
        /// </summary>
        public override bool CanWrite => true;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var filtered = ((IDictionary<string, object>)value)
                .Where(p => !(p.Value is Delegate))
                .ToDictionary(p => p.Key, p => p.Value);
            serializer.Serialize(writer, filtered);
        }
    }
}
