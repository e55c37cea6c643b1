/*
 * Looks up public runtime properties, their attributes and parameterless methods by name;
 * Validator uses these to find and run validation methods.
 */
using System;
using System.Linq;
using System.Reflection;

namespace CropRecordsWPF
{
	public static class ReflectionHelper
	{
		public static PropertyInfo GetPropertyInfo(object instance, string propertyName)
		{
			return instance.GetType().GetRuntimeProperty(propertyName);
		}

		public static PropertyInfo GetPropertyInfo(Type type, string propertyName)
		{
			return type.GetRuntimeProperty(propertyName);
		}

		public static T GetAttribute<T>(PropertyInfo property)
				where T : Attribute
		{
			// A property name that was not found yields null here, so a missing property reads as
			// having no attribute.
			if (property == null)
				return default(T);

			return GetAttributes<T>(property).FirstOrDefault();
		}

		public static T GetAttribute<T>(object instance, string propertyPath)
			where T : Attribute
		{
			var property = GetPropertyInfo(instance, propertyPath);
			return GetAttribute<T>(property);
		}

		public static System.Collections.Generic.IEnumerable<T> GetAttributes<T>(PropertyInfo property)
			where T : Attribute
		{
			return property.GetCustomAttributes<T>();
		}

		public static T InvokeMethod<T>(object instance, string methodName)
		{
			MethodInfo method = instance.GetType().GetRuntimeMethod(methodName, new Type[0]);

			// The return type must equal T exactly, so a method returning string fails when T is
			// object. A mismatch or a missing method throws ArgumentException.
			if (method != null && method.ReturnType == typeof(T) && method.GetParameters().Length == 0)
			{
				return (T)method.Invoke(instance, null);
			}

			throw new System.ArgumentException("Method was not found on class");
		}

		public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPropertyInfos(object instance)
		{
			return instance.GetType().GetRuntimeProperties();
		}
	}
}
