/*
 * Strongly typed double with no members beyond those ValueOf supplies.
 */
using ValueOf;

namespace CropRecordsPCL.WaterModel
{
	public class InfiltrationPotential : ValueOf<double, InfiltrationPotential>
	{
	}
}
