/*
 * Wraps a percentage number; the constructor enforces no range.
 */
namespace CropRecordsPCL
{
	public class Percentage
	{
		public double Value { get; set; }

		public Percentage(double percentage)
		{
			Value = percentage;
		}
	}
}
