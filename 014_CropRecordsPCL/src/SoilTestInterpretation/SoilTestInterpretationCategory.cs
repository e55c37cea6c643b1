using System.Runtime.Serialization;

namespace CropRecordsPCL.SoilTestInterpretation
{
	/// <summary>
	/// Unknown is the first member, so a default value reads as no grade.
	/// </summary>
	public enum SoilTestInterpretationCategory
	{
		[EnumMember(Value = "Unknown")] Unknown,
		/// <summary>
		/// Serialized with underscores, as "Very_Low" and "Very_High".
		/// </summary>
		[EnumMember(Value = "Very_Low")] VeryLow,
		[EnumMember(Value = "Low")] Low,
		[EnumMember(Value = "Medium")] Medium,
		[EnumMember(Value = "High")] High,
		[EnumMember(Value = "Very_High")] VeryHigh,
		/// <summary>
		/// The models' starting value before a category is chosen; the same as Unknown.
		/// </summary>
		None = Unknown
	}
}
