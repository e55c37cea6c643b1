using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Helper
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// One new instance of every concrete class in T's assembly that derives from T, made with
        /// its parameterless constructor.
        /// </summary>
        public static IEnumerable<T> GetEnumerableOfType<T>() where T : class
        {
            return typeof(T).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && t.IsSubclassOf(typeof(T)) && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (T)Activator.CreateInstance(t))
                .ToList();
        }
    }
}
