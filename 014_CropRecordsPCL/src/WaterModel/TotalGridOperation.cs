/*
 * Ways to build a total grid from layers; NotDefined comes first, so it is the default.
 */
using System.Runtime.Serialization;

namespace CropRecordsPCL.WaterModel
{
	public enum TotalGridOperation
	{
		[EnumMember(Value = "NotDefined")] NotDefined,
		[EnumMember(Value = "Sum")] Sum,
		[EnumMember(Value = "Average")] Average,
		[EnumMember(Value = "FirstLayerOnly")] FirstLayerOnly
	}
}
