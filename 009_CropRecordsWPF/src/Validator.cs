/*
 * Runs the validation methods named by ValidateMethodAttribute on an object's properties. A null
 * or empty result means the property is valid, and any other string is its error message.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace CropRecordsWPF
{
	public static class Validator
	{
		public static List<string> ValidateAllProperties(object instance)
		{
			var output = new List<string>();

			var properties = ReflectionHelper.GetPropertyInfos(instance);

			foreach (var property in properties)
			{
				var results = ValidateMethod(instance, property);

				if (!String.IsNullOrEmpty(results))
					output.Add(results);
			}

			return output;
		}

		public static string ValidateProperty(object instance, string propertyName)
		{
			var property = ReflectionHelper.GetPropertyInfo(instance, propertyName);
			// An unknown property name gives a null PropertyInfo and ends as string.Empty. A named
			// method that does not exist throws from InvokeMethod.
			return ValidateMethod(instance, property);
		}

		private static string ValidateMethod(object instance, PropertyInfo property)
		{
			var validationMethod = ReflectionHelper.GetAttribute<ValidateMethodAttribute>(property);

			if (validationMethod != null)
			{
				return ReflectionHelper.InvokeMethod<string>(instance, validationMethod.MethodName);
			}
			return string.Empty;
		}
	}
}
