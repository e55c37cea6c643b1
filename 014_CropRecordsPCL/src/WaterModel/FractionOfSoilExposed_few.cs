/*
 * Strongly typed double with no members beyond those ValueOf supplies.
 */
using ValueOf;

namespace CropRecordsPCL.WaterModel
{
	public class FractionOfSoilExposed_few : ValueOf<double, FractionOfSoilExposed_few>
	{
	}
}
