/*
 * Strongly typed double with no members beyond those ValueOf supplies.
 */
using ValueOf;

namespace CropRecordsPCL.WaterModel
{
	public class PermanentWiltingPoint_PWP : ValueOf<double, PermanentWiltingPoint_PWP>
	{
	}
}
