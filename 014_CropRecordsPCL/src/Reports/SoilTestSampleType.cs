/*
 * Soil test sample kinds, serialized as text.
 */
using System.Runtime.Serialization;

namespace CropRecordsPCL.Reports
{
	public enum SoilTestSampleType
	{
		[EnumMember(Value = "Regular")] Regular,
		[EnumMember(Value = "VariableRate")] VariableRate,
		[EnumMember(Value = "Both")] Both,
		/// <summary>
		/// This member serializes as "FieldAreaOnly", not as its name FieldArea.
		/// </summary>
		[EnumMember(Value = "FieldAreaOnly")] FieldArea,
		[EnumMember(Value = "All")] All // Get all samples types
	}
}
