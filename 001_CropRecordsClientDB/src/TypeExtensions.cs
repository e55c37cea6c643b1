/*
 * Reflection helpers for finding sync object factories: checking an interface, reading a single
 * attribute, finding a public parameterless constructor and creating an instance.
 */
using System.Reflection;

namespace CropRecordsClientDB
{
    internal static class TypeExtensions
    {
        public static bool Implements<IInterface>(this Type type)
        {
            return type.GetInterfaces().Contains(typeof(IInterface));
        }

        public static TAttribute Attribute<TAttribute>(this Type type)
            where TAttribute : Attribute
        {
            // Inherited attributes are ignored, and Single throws when the type carries none or
            // more than one.
            return type.GetCustomAttributes(typeof(TAttribute), false)
                .Cast<TAttribute>().Single();
        }

        public static ConstructorInfo GetConstructor(this Type type)
        {
            // Throws unless exactly one public parameterless constructor exists.
            return type.GetConstructors().Single(
                c => c.IsPublic && c.GetParameters().Count() == 0);
        }

        public static IObj_Factory GetObjectFactory(this Type type)
        {
            return (IObj_Factory)Activator.CreateInstance(type)!;
        }
    }
}
