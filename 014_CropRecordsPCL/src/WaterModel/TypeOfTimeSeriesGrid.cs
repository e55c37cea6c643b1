/*
 * Time series grid kinds with fixed integers from 0 to 15 and their serialized text; undefined, at
 * 0, is the default.
 */
using System.Runtime.Serialization;

namespace CropRecordsPCL.WaterModel
{
	public enum TypeOfTimeSeriesGrid
	{
		[EnumMember(Value = "undefined")] undefined = 0,
		/// <summary>
		/// The casing of the EnumMember text varies: "texture" and "wiltingpoint" are all lower
		/// case while "fieldCapacity" is camel case, so text must match exactly.
		/// </summary>
		[EnumMember(Value = "texture")] Texture = 1,
		[EnumMember(Value = "wiltingpoint")] WiltingPoint = 2,
		[EnumMember(Value = "fieldCapacity")] FieldCapacity = 3,
		[EnumMember(Value = "saturation")] Saturation = 4,
		[EnumMember(Value = "availablewater")] AvailableWater = 5,

		[EnumMember(Value = "saturatedHydraulicConductivityFromPaper")]
		SaturatedHydraulicConductivityFromPaper = 6,

		[EnumMember(Value = "saturatedHydraulicConductivityFromProgram")]
		SaturatedHydraulicConductivityFromProgram = 7,

		[EnumMember(Value = "matricbulkdensity")] MatricBulkDensity = 8,
		/// <summary>
		/// The unit is part of both the name and the text: inches per foot here, and millimetres
		/// per 30 cm in the next member.
		/// </summary>
		[EnumMember(Value = "availableWaterHoldingCapacityInInPerFt")] AvailableWaterHoldingCapacityInInPerFt = 9,

		[EnumMember(Value = "availableWaterHoldingCapacityInMMPer30Cm")]
		AvailableWaterHoldingCapacityInMMPer30Cm = 10,

		[EnumMember(Value = "percentageAvailableWaterAtDayPercentage")]
		PercentageAvailableWaterAtDayPercentage = 11,

		/// <summary>
		/// Member names spell "inDays" with a lower-case i, while the serialized text uses
		/// "InDays".
		/// </summary>
		[EnumMember(Value = "daysUntilWiltingPointInDays")]
		DaysUntilWiltingPointinDays = 12,

		[EnumMember(Value = "daysUntilWiltingPointAssumingFullFieldCapacityInDays")]
		DaysUntilWiltingPointAssumingFullFieldCapacityinDays = 13,

		[EnumMember(Value = "realCapacityOfFieldInPercentage")]
		RealCapacityOfFieldinPercentage = 14,

		[EnumMember(Value = "realCapacityOfFieldInMM")]
		RealCapacityOfFieldinMM = 15
	}
}
