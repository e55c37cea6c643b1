/*
 * A Newtonsoft.Json contract resolver that leaves out string properties that are null or empty,
 * and dictionary properties that are null or have no entries. Every other property follows the
 * default rules.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace CropRecordsPCL
{
    public class SkipEmptyStringsContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            if (property.PropertyType == typeof(string))
            {
                // The check runs for each instance at write time and reads the current value
                // through the property's value provider.
                property.ShouldSerialize = instance =>
                {
                    string? value = (string?)property.ValueProvider.GetValue(instance);
                    return !string.IsNullOrEmpty(value);
                };
            }
            else if (typeof(System.Collections.IDictionary).IsAssignableFrom(property.PropertyType))
            {
                // Any type assignable to the non-generic IDictionary is covered, including
                // Dictionary<TKey, TValue>.
                property.ShouldSerialize = instance =>
                {
                    var value = (System.Collections.IDictionary?)property.ValueProvider.GetValue(instance);
                    return value != null && value.Count > 0;
                };
            }

            return property;
        }

    }





}
