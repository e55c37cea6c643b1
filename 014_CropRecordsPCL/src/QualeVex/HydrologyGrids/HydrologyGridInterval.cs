/*
 * Two grid interval kinds, each serialized by EnumMember as the same text as its name.
 */
using System.Runtime.Serialization;

namespace CropRecordsPCL.QualeVex.HydrologyGrids
{
	public enum HydrologyGridInterval
	{
		[EnumMember(Value = "AtTime")] AtTime,
		[EnumMember(Value = "Cumulative")] Cumulative
	}
}
