/*
 * Wraps a soil texture's Saxton field capacity, a percentage of volume, as a typed double without
 * rescaling.
 */
using ValueOf;

namespace CropRecordsPCL.WaterModel
{
	public class FieldCapacityFraction_Saxton : ValueOf<double, FieldCapacityFraction_Saxton>
	{

		public static FieldCapacityFraction_Saxton Calculate(SoilTexture soilTexture)
		{
			return From(soilTexture.FieldCapacityFromSaxton__PercentageOfVolume);
		}



	}
}
