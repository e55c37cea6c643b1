using System.Runtime.Serialization;

namespace CropRecordsPCL.WaterModel
{
	/// <summary>
	/// UNKNOWN is first, so a default value means unknown.
	/// </summary>
	public enum TimeInterval
	{
		/// <summary>
		///     The unknown
		/// </summary>
		[EnumMember(Value = "UNKNOWN")] UNKNOWN,

		/// <summary>
		///     The hourly
		/// </summary>
		[EnumMember(Value = "Hourly")] Hourly,

		/// <summary>
		///     The daily
		/// </summary>
		[EnumMember(Value = "Daily")] Daily
	}
}
