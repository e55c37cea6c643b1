/*
 * Two region choices, Interior and Coastal, each serialized under its own name.
 */
using System.Runtime.Serialization;

namespace CropRecordsPCL.WaterModel.ShortwaveRadiation
{
	public enum AnnandaleRegion
	{
		[EnumMember(Value = "Interior")] Interior,
		[EnumMember(Value = "Coastal")] Coastal
	}
}
