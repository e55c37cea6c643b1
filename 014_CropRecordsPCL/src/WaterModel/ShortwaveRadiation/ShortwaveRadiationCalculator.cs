/*
 * Estimates shortwave radiation at the ground from latitude in radians, day of year and the daily
 * temperature range. Daily extra-terrestrial radiation S0 comes from the solar declination and the
 * sunset hour angle. It is multiplied by a transmissivity from either the Annandale method (region
 * coefficient, altitude and square root of the range) or the CBW method (exponential in the
 * squared range with a season-dependent coefficient). Hourly values scale the daily figure by
 * RQsioHD, a day-dependent sine of the hour clipped at zero. The class keeps no state apart from
 * its constant.
 */
using System;

namespace CropRecordsPCL.WaterModel.ShortwaveRadiation
{
    [SRDISingleton]
    public class ShortwaveRadiationCalculator
    {
        public const double SolarConstant_I0 = 1350; // Watts/meter^2 or Joules/(second x meter^2)
        /// <summary>
        /// Sine curve of the day of year that crosses zero at day 81; day 172 gives about 0.4093
        /// radians, its peak.
        /// </summary>
        public double SolarDeclination_Delta(int dayOfYear)
        {
            var thetaAdjustment = (double)(dayOfYear - 81) * 2 * Math.PI / 365;
            var toReturn = 0.4093 * Math.Sin(thetaAdjustment);
            return toReturn;
        }

        /// <summary>
        /// Acos(-tan δ tan φ) is the sunset hour angle. Sin(Acos(x)) equals Sin(Acos(-x)), so the
        /// second term agrees with the usual formula. At the equator on day 81, the first term is 0
        /// and the second is 1, giving 1350 / π ≈ 429.7. When |tan δ tan φ| exceeds 1, Acos returns
        /// NaN.
        /// </summary>
        public double S0_ExtraTerrestrialShortWaveRadiation(double latitude_phi_radians, int dayOfYear)
        {
            var solarDeclination = SolarDeclination_Delta(dayOfYear);
            var cosTheta1Term1 = Math.Tan(solarDeclination) * Math.Tan(latitude_phi_radians);

            var cosTheta2Term1 = Math.Sin(latitude_phi_radians) * Math.Sin(solarDeclination);
            var cosTheta2Term2 = Math.Cos(latitude_phi_radians) * Math.Cos(solarDeclination);

            var totalTerm1 = Math.Acos(-1 * cosTheta1Term1) * cosTheta2Term1;
            var totalTerm2 = cosTheta2Term2 * Math.Sin(Math.Acos(cosTheta1Term1));

            var toReturn = (SolarConstant_I0 / Math.PI) * (totalTerm1 + totalTerm2);
            return toReturn;
        }

        /// <summary>
        /// kRS * (1 + 2.71e-5 * altitude) * sqrt(ΔT). Example: Interior, 1000 m, ΔT 16 gives 0.16 *
        /// 1.0271 * 4 ≈ 0.657. A negative ΔT gives NaN.
        /// </summary>
        public double TauD_Annandale(AnnandaleRegion annandaleRegion, double minimumDailyTemperature, double maximumDailyTemperature, double altitude__m)
        {
            var term1 = AnnandaleAdjustmentCoefficient_kRS(annandaleRegion);
            var deltaT = maximumDailyTemperature - minimumDailyTemperature;

            var toReturn = term1 * (1 + (2.71) * Math.Pow(10, -5) * altitude__m) * Math.Pow(deltaT, 0.5);
            return toReturn;
        }

        /// <summary>
        /// Only Interior gets 0.16; Coastal and any other enum value fall through to 0.19.
        /// </summary>
        private double AnnandaleAdjustmentCoefficient_kRS(AnnandaleRegion annandaleRegion)
        {
            switch (annandaleRegion)
            {
                case AnnandaleRegion.Interior:
                    return 0.16;
                case AnnandaleRegion.Coastal:
                default:
                    return 0.19;
            }
        }

        /// <summary>
        /// τ = 0.75 * (1 - exp(-b / S0 * ΔT²)), which rises toward 0.75 as the range grows. S0 here
        /// uses dayOfYear - 30, so days 1 to 30 pass zero or negative days into the declination
        /// formula.
        /// </summary>
        public double TauD_CBW(double latitude_phi__radians, int dayOfYear, double minimumDailyTemperature, double maximumDailyTemperature)
        {
            var multiplier = 0.75;
            var s0 = S0_ExtraTerrestrialShortWaveRadiation(latitude_phi__radians, dayOfYear - 30);
            var b = TauD_b(latitude_phi__radians, dayOfYear);

            var otherPart = b / s0;
            var powered = 2.0;

            var deltaT = Math.Pow(maximumDailyTemperature - minimumDailyTemperature, powered);

            var expTerm = 1 - Math.Exp(-1 * otherPart * deltaT);

            var toReturn = multiplier * expTerm;
            return toReturn;
        }

        private double TauD_b(double latitude_phi__radians, int dayOfYear)
        {
            if (IsSummer(latitude_phi__radians, dayOfYear))
            {
                return TauD_b_Summer(latitude_phi__radians);
            }
            else
            {
                return TauD_b_Winter(latitude_phi__radians);
            }
        }

        /// <summary>
        /// A latitude of exactly zero takes the southern branch, and the b formulas then raise zero
        /// to a negative power, giving infinity.
        /// </summary>
        private bool IsSummer(double latitude__radians, int dayOfYear)
        {
            if (latitude__radians > 0) // latitude__radians is north of the equator
            {
                return IsSummerNorthernHemisphere(dayOfYear);
            }
            else // south of the equator
            {
                return IsSummerSouthernHemisphere(dayOfYear);
            }
        }

        private bool IsSummerNorthernHemisphere(int dayOfYear)
        {
            // Days 82 and 262 are excluded here and in the southern test, so they count as winter
            // in both hemispheres.
            return dayOfYear > 82 && dayOfYear < 262; // March 22ish to September 21ish
        }

        private bool IsSummerSouthernHemisphere(int dayOfYear)
        {
            return dayOfYear > 262 || dayOfYear < 82; // September 21ish to March 22ish
        }

        private double TauD_b_Summer(double latitude_phi__radians)
        {
            var multiplicationFactor = 0.282;
            var poweredTo = -0.431;

            // The magnitude of the latitude is used, so southern latitudes are handled here and in
            // the winter formula.
            var toReturn = multiplicationFactor * Math.Pow(Math.Abs(latitude_phi__radians), poweredTo);
            return toReturn;
        }
        /// <summary>
        /// Example at 0.7 radians: winter gives 0.17 * 0.7^-0.979 ≈ 0.24, while summer gives 0.282
        /// * 0.7^-0.431 ≈ 0.33.
        /// </summary>
        private double TauD_b_Winter(double latitude_phi__radians)
        {
            var mult = 0.17;
            var powerTo = -0.979;

            var power = Math.Pow(Math.Abs(latitude_phi__radians), powerTo);
            var toReturn = mult * power;
            return toReturn;
        }

        /// <summary>
        /// S0 is taken on the actual day here, while the transmissivity inside uses S0 thirty days
        /// earlier.
        /// </summary>
        public double QsiD_MeanDailyQsi_CBW(double latitude_phi__radians, int dayOfYear, double minDailyTemperature, double maxDailyTemperature)
        {
            var s0 = S0_ExtraTerrestrialShortWaveRadiation(latitude_phi__radians, dayOfYear);
            var tauD = TauD_CBW(latitude_phi__radians, dayOfYear, minDailyTemperature, maxDailyTemperature);
            var toReturn = s0 * tauD;
            return toReturn;
        }

        /// <summary>
        /// Hourly value is the daily CBW estimate scaled by the hour factor from RQsioHD.
        /// </summary>
        public double QsiH_MeanDailyQsi_CBW(double latitude_phi__radians, int dayOfYear, int hourOfDay, double minDailyTemperature, double maxDailyTemperature)
        {
            var mean = QsiD_MeanDailyQsi_CBW(latitude_phi__radians, dayOfYear, minDailyTemperature, maxDailyTemperature);
            var rqs = RQsioHD(hourOfDay, dayOfYear);
            var toReturn = mean * rqs;
            return toReturn;
        }

        public double QsiD_MeanDailyQsi_Annandale(AnnandaleRegion annandaleRegion, double latitude_phi__radians, double altitude__m, int dayOfYear, double minDailyTemperature, double maxDailyTemperature)
        {
            var s0 = S0_ExtraTerrestrialShortWaveRadiation(latitude_phi__radians, dayOfYear);
            var tauD = TauD_Annandale(annandaleRegion,
                minDailyTemperature, maxDailyTemperature, altitude__m);
            var toReturn = s0 * tauD;
            return toReturn;
        }

        /// <summary>
        /// Hourly value is the daily Annandale estimate scaled by the same hour factor.
        /// </summary>
        public double QsiH_MeanDailyQsi_Annandale(AnnandaleRegion annandaleRegion, double latitude_phi__radians, double altitude__m, int dayOfYear, int hourOfDay, double minDailyTemperature, double maxDailyTemperature)
        {
            var mean = QsiD_MeanDailyQsi_Annandale(annandaleRegion, latitude_phi__radians, altitude__m, dayOfYear, minDailyTemperature, maxDailyTemperature);
            var rqs = RQsioHD(hourOfDay, dayOfYear);
            var toReturn = mean * rqs;
            return toReturn;
        }

        /// <summary>
        /// c3 is quadratic in the day, c2 is linear in c3 and c1 is linear in c2. On day 1, c3 ≈
        /// 5.3037, c2 ≈ 2.7516 and c1 ≈ 3.3740, so hour 12 gives sin(8.0515) * 5.3037 ≈ 5.20.
        /// Negative results are clipped to 0, and the hour is not range-checked.
        /// </summary>
        public double RQsioHD(int hour, int day)
        {
            var c3 = RQsioHDc3(day);
            var c2 = RQsioHDc2(c3);
            var c1 = RQsioHDc1(c2);

            var toReturn = Math.Sin(c1 * Math.PI * hour / 24 + c2) * c3;

            if (toReturn > 0)
            {
                return toReturn;
            }
            return 0;
        }

        private double RQsioHDc1(double c2)
        {
            return -0.658542 * c2 + 5.18605;
        }

        private double RQsioHDc2(double c3)
        {
            return -0.963832 * c3 + 7.86346;
        }

        private double RQsioHDc3(int dayOfYear)
        {
            var multiplicationFactor = 8.840749 * Math.Pow(10, -5);
            var dayPowered2 = Math.Pow(dayOfYear, 2.0);

            var term1 = multiplicationFactor * dayPowered2;
            var term2 = -0.030195 * dayOfYear;
            return term1 + term2 + 5.33384;
        }
    }
}
