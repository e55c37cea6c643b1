/*
 * Units or kinds of a zone grid, with fixed integer values.
 */
using System.Runtime.Serialization;

namespace CropRecordsPCL.ZoneModel
{
	public enum TypeOfZoneGrid
	{
		[EnumMember(Value = "nounits")] nounits = 0,
		[EnumMember(Value = "mmPerHr")] mmPerHr = 1,
		[EnumMember(Value = "percent")] percent = 2,
		[EnumMember(Value = "percentByVolume")]percentByVolume = 3,
		/// <summary>
		/// undefined is 4, not 0, so the default value is nounits.
		/// </summary>
		[EnumMember(Value = "undefined")]undefined = 4,
		/// <summary>
		/// The member is lower-case zone, but it serializes as upper-case "ZONE".
		/// </summary>
		[EnumMember(Value = "ZONE")] zone = 5,
		[EnumMember(Value = "chooseunits")]chooseunits = 6
	}
}
