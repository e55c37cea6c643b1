/*
 * Wraps a soil texture's REW value as a typed double, which Calculate passes through unchanged.
 */
using ValueOf;

namespace CropRecordsPCL.WaterModel
{
	public class ReadilyEvaporableWaterInMillimeters : ValueOf<double, ReadilyEvaporableWaterInMillimeters>
	{
		public static ReadilyEvaporableWaterInMillimeters Calculate(SoilTexture soilTexture)
		{
			return From(soilTexture.REW);
		}

	}
}
