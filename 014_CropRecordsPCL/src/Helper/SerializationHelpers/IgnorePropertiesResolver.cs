/*
 * Acts as a Newtonsoft.Json contract resolver that leaves out of serialization every property
 * whose JSON name appears in a set given to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace CropRecordsPCL.Helper.SerializationHelpers
{
    public class IgnorePropertiesResolver : DefaultContractResolver
    {
        private readonly HashSet<string> _propsToIgnore;

        public IgnorePropertiesResolver(IEnumerable<string> propNamesToIgnore)
        {
            // Copying the names into a HashSet removes duplicates and makes lookups constant-time,
            // using ordinal, case-sensitive matching.
            _propsToIgnore = [.. propNamesToIgnore];
        }

        protected override IList<JsonProperty> CreateProperties(System.Type type, MemberSerialization memberSerialization)
        {
            // Matching uses PropertyName, the serialized name after any JsonProperty renaming,
            // rather than the C# member name.
            return [.. base.CreateProperties(type, memberSerialization).Where(p => !_propsToIgnore.Contains(p.PropertyName))];
        }
    }
}
