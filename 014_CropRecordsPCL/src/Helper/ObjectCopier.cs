/*
 * Clone makes one map from each original to its copy, keyed by identity, and Copy passes that same
 * map down every recursive call through array elements and fields. An object already in the map is
 * returned as its copy and is not copied again.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// Makes deep copies: every field of the object is copied, and the objects and arrays it refers
    /// to are copied in turn (each once, so shared and circular references stay so in the copy).
    /// </summary>
    public static class ObjectCopier
    {
        public static T Clone<T>(T source)
        {
            // ReferenceEqualityComparer keys the map by identity, so two distinct objects that
            // compare Equals still get separate copies.
            return (T)Copy(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        private static object Copy(object source, Dictionary<object, object> copies)
        {
            if (source == null) return null;
            var type = source.GetType();
            // These are returned as they are: primitives, enums and strings hold no references to
            // copy. Other structs go on through the field copy below.
            if (type.IsPrimitive || type.IsEnum || source is string || source is decimal || source is DateTime || source is Type || source is Delegate)
            {
                return source;
            }

            if (copies.TryGetValue(source, out var existing)) return existing;

            if (source is Array array)
            {
                var arrayCopy = (Array)array.Clone();
                // The copy goes into the map before its elements are visited, so a cycle back to
                // this array finds it and does not recurse forever.
                copies[source] = arrayCopy;
                // Array.Clone already finishes primitive arrays. Any other element type, strings
                // and structs included, has each element copied.
                if (!type.GetElementType()!.IsPrimitive)
                {
                    var index = new int[array.Rank];
                    for (var i = 0; i < array.Length; i++)
                    {
                        // Turns the flat position i into one index per dimension, last dimension
                        // fastest. In a 2x3 array, i = 4 gives [1, 1], each index offset by its
                        // lower bound.
                        var rest = i;
                        for (var d = array.Rank - 1; d >= 0; d--)
                        {
                            var length = array.GetLength(d);
                            index[d] = array.GetLowerBound(d) + rest % length;
                            rest /= length;
                        }
                        arrayCopy.SetValue(Copy(array.GetValue(index), copies), index);
                    }
                }
                return arrayCopy;
            }

            // No constructor runs, so the object holds only what the field copies below put into
            // it.
            var copy = RuntimeHelpers.GetUninitializedObject(type);
            copies[source] = copy;
            // DeclaredOnly returns only the fields each type declares itself, private ones
            // included. Walking up the base types reaches every field once.
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(copy, Copy(field.GetValue(source), copies));
                }
            }
            return copy;
        }
    }
}
