/*
 * Two static Green-Ampt helpers. One returns |psi_f|·K_s·(theta_s − theta_i)/(P − K_s); the other
 * divides a given rate by a value.
 */
namespace CropRecordsPCL.WaterModel
{
	public class GreenAmptInfiltration
	{
		public static double infiltrationRate(double value_psi_f__cm, double value_K_s__cm_hr, double value_theta_s, double value_theta_i, double value_P)
		{
			// When P equals K_s the denominator is zero, and the result is infinite or NaN.
			double infiltrationRate = Math.Abs(value_psi_f__cm) * value_K_s__cm_hr * (value_theta_s - value_theta_i) / (value_P - value_K_s__cm_hr);

			return infiltrationRate;
		}



		public static double pondingTime(double infiltrationRate, double value_p)
		{
			double pondingTime = infiltrationRate / value_p;

			return pondingTime;
		}

	}
}
