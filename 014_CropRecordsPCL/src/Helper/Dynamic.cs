/*
 * Checks whether a dynamic object has a named member. For an ExpandoObject it looks up the key in
 * its dictionary. For other objects it uses a reflection lookup of a public property, so fields
 * and members of other DynamicObject types are not found.
 */
using System.Collections.Generic;
using System.Dynamic;

namespace CropRecordsPCL.Helper
{
    public static class Dynamic
    {
        //taken from https://stackoverflow.com/questions/1406339/how-can-i-check-if-a-net-dynamic-object-has-a-property
        public static bool HasProperty(dynamic dynamicObject, string property)
        {
            if (dynamicObject is ExpandoObject) return ((IDictionary<string, object>)dynamicObject).ContainsKey(property);
            return dynamicObject.GetType().GetProperty(property) != null;
        }
    }
}
