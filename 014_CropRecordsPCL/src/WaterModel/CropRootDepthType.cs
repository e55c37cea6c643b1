/*
 * Crop choices for root depth. The EnumMember text can differ from the member name, for example
 * FieldPeas reads and writes as "Field_Pea".
 */
using System.Runtime.Serialization;

namespace CropRecordsPCL.WaterModel
{
	public enum CropRootDepthType
	{
		[EnumMember(Value = "Wheat")] Wheat,
		[EnumMember(Value = "Barley")] Barley,
		[EnumMember(Value = "Canola")] Canola,
		[EnumMember(Value = "Field_Pea")] FieldPeas,
		[EnumMember(Value = "Lentils")] Lentils,
		[EnumMember(Value = "Oats")] Oats,
		[EnumMember(Value = "Flax")] Flax,
		[EnumMember(Value = "Corn")] Corn,
		[EnumMember(Value = "Soybeans")] Soybeans,
		[EnumMember(Value = "Sunflower")] Sunflower,
		[EnumMember(Value = "Grain_Corn")] NotFound
	}
}
