/*
 * Units a hydrology grid value can carry; the lower-case names serialize as identical EnumMember
 * text.
 */
using System.Runtime.Serialization;

namespace CropRecordsPCL.QualeVex.HydrologyGrids
{
	public enum HydrologyGridTypeUnit
	{
		[EnumMember(Value = "percent")] percent,
		[EnumMember(Value = "mm")] mm,
		[EnumMember(Value = "inches")] inches
	}
}
