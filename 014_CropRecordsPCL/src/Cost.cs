/*
 * Holds a plain money total, such as per-acre cost times acres.
 */
namespace CropRecordsPCL
{
	public class Cost
	{
		public double Value;
	}
}
