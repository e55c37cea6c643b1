/*
 * Holds an area amount in acres, which CostPerAcre multiplies into a Cost.
 */
namespace CropRecordsPCL
{
	public class AcresQuantity
	{
		public double Value;
	}
}
