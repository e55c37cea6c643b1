/*
 * Computes a Penman-Monteith evapotranspiration rate and a canopy interception loss rate from
 * twelve inputs fixed at construction. Each public method derives one intermediate quantity
 * straight from the stored fields and calls the other methods it needs. Nothing is cached, so
 * every call recomputes its whole chain. Ta is treated as Celsius, as shown by the + 273.2
 * conversions to Kelvin.
 */
namespace CropRecordsPCL.WaterModel
{
    public class DingmanPenmanMonteith
    {
        /// <summary>
        /// The constructor always replaces these MinValue defaults, and because the fields are
        /// readonly, an instance's results never change.
        /// </summary>
        readonly double value_z_veg = double.MinValue;
        readonly double value_fs = double.MinValue;
        readonly double value_c_times_leaf__mm_per_s = double.MinValue;
        readonly double value_a = double.MinValue;
        readonly double value_LAI = double.MinValue;
        readonly double value_P = double.MinValue;
        readonly double value_clearSkyRadiation_Kcs = double.MinValue;
        readonly double value_cloudCover_C = double.MinValue;
        readonly double value_Ta = double.MinValue;
        readonly double value_Wa = double.MinValue;
        readonly double value_va__m_per_s = double.MinValue;
        readonly double value_deltaTheta__cm = double.MinValue;

        public DingmanPenmanMonteith(
            double z_veg,
            double fs,
            double c_times_leaf__mm_per_s,
            double a,
            double LAI,
            double P,
            double clearSkyRadiation_Kcs,
            double cloudCover_C,
            double Ta,
            double Wa,
            double va__m_per_s,
            double deltaTheta__cm)
        {
            // Only cloud cover is range-checked; zero or negative z_veg, LAI or fs are accepted as
            // given.
            if (cloudCover_C < 0 || cloudCover_C > 1)
            {
                throw new Exception("cloudCover_C must be between 0 to 1.");
            }

            this.value_z_veg = z_veg;
            this.value_fs = fs;
            this.value_c_times_leaf__mm_per_s = c_times_leaf__mm_per_s;
            this.value_a = a;
            this.value_LAI = LAI;
            this.value_P = P;
            this.value_clearSkyRadiation_Kcs = clearSkyRadiation_Kcs;
            this.value_cloudCover_C = cloudCover_C;
            this.value_Ta = Ta;
            this.value_Wa = Wa;
            this.value_va__m_per_s = va__m_per_s;
            this.value_deltaTheta__cm = deltaTheta__cm;
        }

        /// <summary>
        /// Abs keeps the fractional power defined below 3.98. At Ta = 3.98 the result is exactly
        /// 1000; at Ta = 20 it is about 997.9.
        /// </summary>
        public double rho_w__kg_per_m_per_m_per_m()
        {
            return
                1000
                -
                0.019549
                *
                Math.Pow(Math.Abs(value_Ta - 3.98), 1.68);
        }

        /// <summary>
        /// P = 101.3 and Ta = 20 give 101.3 / (293.2 × 0.288) ≈ 1.20.
        /// </summary>
        public double rho_a__kg_per_m_per_m_per_m()
        {
            return
                value_P
                /
                ((value_Ta + 273.2) * 0.288);
        }
        public double lambda_v__MJ_per_kg()
        {
            return
                2.5
                -
                0.00236
                *
                value_Ta;
        }
        public double K_plus_L__MJ_per_m_per_m_per_day()
        {
            return
                Kin__MJ_per_m_per_m_per_day()
                *
                (1 - value_a)
                +
                L__MJ_per_m_per_m_per_day();
        }
        /// <summary>
        /// Ta = 20 gives 0.611 × e^1.345 ≈ 2.344.
        /// </summary>
        public double e_times_a__kPa()
        {
            return
                0.611
                *
                Math.Exp((17.3 * value_Ta) / (value_Ta + 237.3));
        }
        /// <summary>
        /// Dividing by 0.611 recovers the bare exponential, so Ta = 20 gives 2508.3 / 257.3² ×
        /// 3.837 ≈ 0.145.
        /// </summary>
        public double delta__kPa_per_K()
        {
            return
                2508.3
                /
                Math.Pow(value_Ta + 237.3, 2) * e_times_a__kPa() / 0.611;
        }
        /// <summary>
        /// P = 101.3 and Ta = 20 give about 0.0667.
        /// </summary>
        public double gamma__kPa_per_K()
        {
            return
                0.001005
                *
                value_P
                /
                (0.622 * lambda_v__MJ_per_kg());
        }
        public double ea__kPa()
        {
            return
                e_times_a__kPa()
                *
                value_Wa;
        }
        /// <summary>
        /// Takes the smaller of Kcs and 0.355 + 0.68 × (1 − C), then multiplies it by Kcs. With C =
        /// 0.5 and Kcs = 20 this gives 0.695 × 20 = 13.9. For C in [0, 1] the second term lies
        /// between 0.355 and 1.035.
        /// </summary>
        public double Kin__MJ_per_m_per_m_per_day()
        {
            double a = value_clearSkyRadiation_Kcs;
            double b = 0.355 + (0.68 * (1 - value_cloudCover_C));

            double Kin__MJ_per_m_per_m_per_day;

            if (b < a)
            {
                Kin__MJ_per_m_per_m_per_day = b;
            }
            else
            {
                Kin__MJ_per_m_per_m_per_day = a;
            }

            return Kin__MJ_per_m_per_m_per_day * value_clearSkyRadiation_Kcs;
        }
        /// <summary>
        /// Vapour pressure is divided by air temperature in Kelvin before the seventh root; cloud
        /// cover then raises the result by up to 22 percent.
        /// </summary>
        public double epsilon_a_t__nounits()
        {
            double ea___just_the_pressure__kPa = ea__kPa() / (value_Ta + 273.2);
            return
                1.72
                *
                Math.Pow(ea___just_the_pressure__kPa, 1.0 / 7)
                *
                (1 + 0.22 * Math.Pow(value_cloudCover_C, 2));
        }
        /// <summary>
        /// Negative whenever the emissivity is below 1; an emissivity of 0.846 at Ta = 20 gives
        /// about −5.6.
        /// </summary>
        public double L__MJ_per_m_per_m_per_day()
        {
            return 
                (epsilon_a_t__nounits() - 1)
                *
                4.9e-9
                *
                Math.Pow(this.value_Ta + 273.2, 4);
        }
        public double delta_e_a__kPa()
        {
            return
                e_times_a__kPa()
                *
                (1 - this.value_Wa);
        }
        public double delta_rho_v__kg_per_m_per_m_per_m()
        {
            return
                2.17
                *
                delta_e_a__kPa()
                /
                (this.value_Ta + 273.2);
        }
        public double function_Kin__nounits()
        {
            return
                12.78
                *
                Kin__MJ_per_m_per_m_per_day()
                /
                (11.57 * Kin__MJ_per_m_per_m_per_day()
                +
                104.4);
        }
        /// <summary>
        /// Zero at Ta = 0 and Ta = 40. Above 40 the base of Math.Pow is negative and the result is
        /// NaN.
        /// </summary>
        public double function_Ta__nounits()
        {
            return
                this.value_Ta
                *
                Math.Pow(40 - this.value_Ta, 1.18)
                /
                691;
        }
        /// <summary>
        /// At the 0.01152 switch point the linear branch gives about 0.233, so the two pieces meet.
        /// </summary>
        public double function_delta_rho_v__nounits()
        {
            if (delta_rho_v__kg_per_m_per_m_per_m() < 0.01152)
            {
                return
                    1
                    -
                    66.6
                    *
                    delta_rho_v__kg_per_m_per_m_per_m();
            }

            return 0.233;
        }
        /// <summary>
        /// From 8.4 cm up the factor is 0, which zeroes the leaf and canopy conductances.
        /// </summary>
        public double function_delta_theta__nounits()
        {
            if (this.value_deltaTheta__cm < 8.4)
            {
                return
                    1
                    -
                    0.00119
                    *
                    Math.Exp(0.81 * this.value_deltaTheta__cm);
            }
            return
                0;
        }
        /// <summary>
        /// If any factor is 0, Ccan is 0 and Cat / Ccan in the Penman-Monteith rate becomes
        /// infinity. That rate then evaluates to 0 instead of throwing.
        /// </summary>
        public double function_function_Kin_times_function_Ta_times_function_delta_rho_v_times_function_delta_theta__nounits()
        {
            return
                function_Kin__nounits()
                *
                function_Ta__nounits()
                *
                function_delta_rho_v__nounits()
                *
                function_delta_theta__nounits();
        }
        /// <summary>
        /// z_veg = 1 and va = 2 m/s give ln(2.3 / 0.1)² ≈ 9.83 and 2000 / (6.25 × 9.83) ≈ 32.6
        /// mm/s; z_veg = 0 divides by zero inside the log.
        /// </summary>
        public double Cat__mm_per_s()
        {
            return
                1000.0
                *
                this.value_va__m_per_s
                /
                (6.25
                 *
                 Math.Pow(
                     Math.Log((this.value_z_veg + 2 - 0.7 * this.value_z_veg) / (0.1 * this.value_z_veg)), 2));
        }
        public double Cleaf__mm_per_s()
        {
            return
                value_c_times_leaf__mm_per_s
                *
                function_function_Kin_times_function_Ta_times_function_delta_rho_v_times_function_delta_theta__nounits();
        }
        public double Ccan__mm_per_s()
        {
            return
                value_fs
                *
                value_LAI
                *
                Cleaf__mm_per_s();
        }
        /// <summary>
        /// The radiation term is per day, so it is divided by 86400 to match the per-second
        /// aerodynamic term. The product e_times_a × (1 − Wa) is the same value delta_e_a__kPa
        /// returns.
        /// </summary>
        public double Penman_Monteith_ET_Rate__mm_per_s()
        {
            return
                (
                    1000
                    *
                    delta__kPa_per_K()
                    *
                    K_plus_L__MJ_per_m_per_m_per_day()
                    /
                    86400
                    +
                    rho_a__kg_per_m_per_m_per_m()
                    *
                    0.001005
                    *
                    Cat__mm_per_s()
                    *
                    e_times_a__kPa()
                    *
                    (1 - value_Wa)
                )
                /
                (
                    rho_w__kg_per_m_per_m_per_m()
                *
                lambda_v__MJ_per_kg()
                *
                (
                    delta__kPa_per_K()
                    + gamma__kPa_per_K() * (1 + Cat__mm_per_s() / Ccan__mm_per_s()))
              );
        }
        /// <summary>
        /// Multiplies by 86400, the number of seconds in a day.
        /// </summary>
        public double Penman_Monteith_ET_Rate__mm_per_day()
        {
            return Penman_Monteith_ET_Rate__mm_per_s() * 86400;
        }
        /// <summary>
        /// Uses the same numerator as the Penman-Monteith rate, but the denominator drops the 1 +
        /// Cat / Ccan factor. The result therefore does not depend on fs, LAI, c_times_leaf or
        /// deltaTheta.
        /// </summary>
        public double Canopy_interception_loss_rate__mm_per_s()
        {
            return
                (
                    1000
                    *
                    delta__kPa_per_K()
                    *
                    K_plus_L__MJ_per_m_per_m_per_day()
                    /
                    86400
                    +
                    rho_a__kg_per_m_per_m_per_m()
                    *
                    0.001005
                    *
                    Cat__mm_per_s()
                    *
                    e_times_a__kPa()
                    *
                    (1 - value_Wa)
                )
                /
                (
                    rho_w__kg_per_m_per_m_per_m()
                    *
                    lambda_v__MJ_per_kg()
                    *
                    (
                        delta__kPa_per_K()
                        + gamma__kPa_per_K()
                    )
                );
        }
        public double Canopy_interception_loss_rate__mm_per_day()
        {
            return Canopy_interception_loss_rate__mm_per_s() * 86400;
        }

    }
}
