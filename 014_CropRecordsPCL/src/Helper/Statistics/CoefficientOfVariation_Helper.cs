/*
 * Computes the coefficient of variation as standard deviation over mean, and as a percentage. A
 * zero mean makes the division non-finite.
 */
using MathNet.Numerics.Statistics;

namespace CropRecordsPCL.Helper.Statistics;

public static class CoefficientOfVariation_Helper
{
	public static double CoefficientOfVariation(this List<double> values)
	{
		var sigma = ListHelper.StandardDeviation(values);
		var u = values.Mean();
		return sigma / u;
	}

	public static double CoefficientOfVariationPct(this List<double> values)
	{
		return values.CoefficientOfVariation() * 100.0;
	}
}
