/*
 * Marks a property with the name of a parameterless string method that Validator invokes to check
 * it; only one is allowed per property.
 */
using System;

namespace CropRecordsWPF
{
	[AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
	public sealed class ValidateMethodAttribute : Attribute
	{
		string _methodName;
		public ValidateMethodAttribute(string methodName)
		{
			_methodName = methodName;
		}

		public string MethodName
		{
			get
			{
				return _methodName;
			}
		}
	}
}
