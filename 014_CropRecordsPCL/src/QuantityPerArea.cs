/*
 * Application rate: Quantity in UnitOf per AreaUnit, defaulting to lbs per acre.
 */
namespace CropRecordsPCL
{
	public class QuantityPerArea
	{
		public double Quantity;
		public string UnitOf = "lbs";
		public string AreaUnit = "ac";
	}
}
