/*
 * Wraps System.Math to work in degrees: the sine, cosine and hyperbolic functions convert their
 * input from degrees to radians, and arcsine and arctangent convert their result back to degrees.
 */
using System;

namespace CropRecordsPCL.Helper
{
	internal static class CRMath 
	{
		internal static double Sin_deg(double a)
		{
			return Math.Sin((a * Math.PI) / 180);
		}

		internal static double Asin_deg(double d)
		{
			return Math.Asin(d) * 180 / Math.PI;
		}

		internal static double Sinh_deg(double a)
		{
			return Math.Sinh((a * Math.PI) / 180);
		}

		internal static double Cos_deg(double a)
		{
			return Math.Cos((a * Math.PI) / 180);
		}

		internal static double Cosh_deg(double a)
		{
			return Math.Cosh((a * Math.PI) / 180);
		}

		internal static double Atan_deg(double d)
		{
			return Math.Atan(d) * 180 / Math.PI;
		}

		/// <summary>
		/// Computes inverse hyperbolic tangent as half of ln((1 + x) / (1 - x)). It is finite only
		/// for -1 &lt; x &lt; 1; ±1 give infinities and values beyond them give NaN.
		/// </summary>
		public static double aTanh(double x)
		{
			return (Math.Log(1 + x) - Math.Log(1 - x)) / 2;
		}

	}
}
