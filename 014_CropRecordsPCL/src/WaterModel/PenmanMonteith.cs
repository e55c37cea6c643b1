// This is a basic C# conversion of the PenmanMonteith.java code. There are many more inputs to the final equation than were needed in this case. Most were available elsewhere, so were ignored.
// As a result of the many non needed inputs, the  resulting algorithm should be called PM96 Corrected Penman. This code will no longer work if other inputs are needed as inputs
// were there were ignored before.

using System;
using System.Linq;

namespace CropRecordsPCL.WaterModel {
    /// <summary>
    /// Computes daily reference evapotranspiration from one day's weather. Every value is
    /// recomputed from the properties on each call, so all inputs must be set before any method is
    /// read.
    /// </summary>
    internal class PenmanMonteith {

        //predominant daily net energy     referred  to   as  Rn,
        //predominant daily soil surface heat flux density     referred  to   as  G,
        //air temperature at 1.5-m height; ℃;     referred  to   as  T,
        //wind speed at 2-m height; m/s     referred  to   as  u2,
        //saturation vapor pressure  at  the  air  temperature;  kPa;     referred  to   as  es,
        //actual vapor pressure; kPa;     referred  to   as  ea,
        //slope  of  the  saturation  vapor  pressure–temperature  curve;  kPa/℃;     referred  to   as  Δ,
        //psychrometric constant; kPa/℃; and     referred  to   as  γ,
        //aerodynamic and surface resistances (r a and r c, respectively), which have units of s/m.    referred  to   as  ra and  rc  all units  s/m

        //necessary data to  estimate  ET c  at  specific  locations,  also  known  
        //as  weather  data,  include  precipitation  or  irrigation  amounts,  solar  radiation,  maximum  and       minimum  temperature,  dew  point  temperature,  maximum  and  minimum  relative  humidity,  and           wind  speed.  The  ET o  equations  are  different,  requiring  different  necessary  weather  data  and  as                   assumptions. The two more popular  equations are the  ASCE Penman-Monteith (ASCEPM)     equation and    the          FAO-56  Penman-Monteith  (FAO56PM)  equations.  Both  of  these  equations  and  the  Hargreaves equation require daily maximum and minimum air temperature data locally or from nearby locations.    I believe that my farms, being in the same county, have the same or very similar weather patterns so we could share Met data. 

        //Evapotranspiration over grass (ET r), time frame for ET calculations, yields different results.We should use grass reference crop evapotranspiration (ET ref) for our purposes rather than ET c because we are calculating the soil available moisture
        ///we need the "daily" grass reference evapotranspiration  (ET r), "hourly" ET r, or assumed constant values of r s and r a with specified t. The   choice   of   the   ET r   time frame   is mainly   dependent   upon   data availability   and   precision   required for     a   specific application. ET r with daily time frames are more widely used than hourly recorded data for ET r.

        //algorithm  is no longer valid to estimate  ET r for an hourly time frame,   because    of   nighttime stability and rs changes; and Eqs. 2 1 to 2-19 are valid only   for   the   daily   time frame  because of the residual soil heat flux density calculation.
        ///list of variables

        const double albedoOrCanopyReflectionCoefficient_nounits = 0.23;

        /// <summary>
        /// Tmax and Tmin feed the mean temperature, the saturation vapor pressures and the longwave
        /// term, all in degrees Celsius.
        /// </summary>
        public double Tmax { get; set; } // maximum temperature in Celcius
        public double Tmin { get; set; } // minimum temperature in Celcius

        /// <summary>
        /// Despite the name, this is a mean flux in W/m2. The conversion method multiplies it by
        /// 0.0864 to get MJ per m2 per day.
        /// </summary>
        public double Rs_W_per_m2_per_day { get; set; } // solar radiation in units of W/mSUP2

        /// <summary>
        /// This is the wind at height h. windSpeed_uSub2_m_per_s brings it down to 2 m using h.
        /// </summary>
        public double uSubh { get; set; } // wind speed at 10m height, m/sec
        /// <summary>
        /// h defaults to 0 in the constructor. Then 67.8*h - 5.42 is negative and Math.Log returns
        /// NaN, so h must be set before the wind term is used.
        /// </summary>
        public double h { get; set; } // height above ground, default 10m
        /// <summary>
        /// z is used for air pressure and for the clear-sky factor 0.75 + 2e-5*z. For example, z =
        /// 500 gives a factor of 0.76.
        /// </summary>
        public double z { get; set; } //height above sea level in meters

        public double rhMax { get; set; }

        public double rhMin { get; set; }

        public double rhMean { get; set; }

        /// <summary>
        /// These setters are not read by the shown code. UseRHmax and UseRHmin below decide the
        /// humidity branch from whether the values are NaN.
        /// </summary>
        public bool useRHMax { get; set; }
        public bool useRHMin { get; set; }

        public double latitude_degrees { get; set; }

        public DateTime dayOfCalculation { get; set; }

        /// <summary>
        /// 4.903e-9 MJ per K^4 per m2 per day. It is multiplied by the mean of the fourth powers of
        /// Tmax and Tmin in kelvin.
        /// </summary>
        private readonly double stefanBoltzmassConstant_MJ_per_K_per_K_per_K_per_K_per_m_per_m_per_day =
            4.903 * Math.Pow(10, -9);

        /// <summary>
        /// The relative humidities start as NaN, meaning "not supplied". dayOfCalculation defaults
        /// to today, which sets J.
        /// </summary>
        public PenmanMonteith() {
            Tmax = 0;
            Tmin = 0;
            Rs_W_per_m2_per_day = 0;
            uSubh = 0;
            h = 0;
            z = 0;
            rhMax = double.NaN;
            rhMin = double.NaN;
            rhMean = double.NaN;
            dayOfCalculation = DateTime.Now;
            latitude_degrees = 0;
        }


        /// <summary>
        /// J is the day of year, 1 to 366. It drives the Earth-Sun distance and the declination.
        /// </summary>
        public int J => dayOfCalculation.DayOfYear;

        /// <summary>
        /// A NaN humidity means it is absent. These flags pick the formula in
        /// actualVaporPressure_eSuba_kPa.
        /// </summary>
        public bool UseRHmax => !Double.IsNaN(rhMax);
        public bool UseRHmin => !Double.IsNaN(rhMin);
        public bool UseRHmean => !Double.IsNaN(rhMean);

        //Mean daily temperature can be used for many calculations, such as extraterrestrial radiation and which direction the energy is going

        //The calculation for temperature is:
        //Mean temperature (**Tmean**) = average of:

        ////Eq.2-2:
        public double meanDailyTemperature_Tmean() {
            // Simple mean. For example, Tmax 30 and Tmin 10 give 20.
            return (this.Tmax + Tmin) / 2;
        }
        //can also ude Tmax or Tmin as a conservative value
        //the air temperature should be measured at a height of 1.5        m, but     can      be    measured at      alternative heights,

        public static double Gsc_MJ_per_m_per_m_per_min = 0.082; //MJ/m SUP2 per min - Solar constant

        //Insolation, also incoming solar radiation (given above as rs), can be calculated from cloud fraction:
        //total  daily solar
        //radiation; MJ/mSUP2 per day     referred  to   as  Rs
        //must be given as: _W/mSUP2_ ,  _MJ/mSUP2_/  day, or  _cal/cmSUP2_/day and the solar radiation represents extraterrestrial solar radiation (x-r-solar-radiation, which doesn't matter as far as our area)

        //If   solar   radiation   cannot   be    measured , T   max may   be used    to    find net   solar   inward   radiation   under   clear-sky conditions by the Hargreaves equation Also, as many climates include clouds and dust, only 75% of the x-r solar radiation reaches the earth


        ///Eq. 2-1
        public double meanDailySolarRadiation_Rs_MJ_per_m2_per_day() {
            // 1 W/m2 held for 86400 s is 0.0864 MJ/m2. For example, 200 W/m2 gives 17.28
            // MJ/m2/day.
            return Rs_W_per_m2_per_day * 0.0864;
        }


        ///Eq.2-3
        public double windSpeed_uSub2_m_per_s() {
            // Log wind profile. At h = 10, ln(672.58) is about 6.51, so u2 is about 0.748 * uSubh.
            return this.uSubh * (4.87/Math.Log(67.8* this.h - 5.42));
        }
        
        //2-4 : slope ofsaturationpressure  temperature curve (ss) be found   with experimental data or by using Eq.(Eq 2-4 below).
        public double delta() {
            // Slope of the saturation curve at Tmean. At 20 °C, es is about 2.338 kPa and delta is
            // about 0.145 kPa/°C.
            double answer = 4098 * ( 0.6108 * Math.Exp( (17.27 * meanDailyTemperature_Tmean()) / (meanDailyTemperature_Tmean() + 237.3 ) ) ) / Math.Pow(meanDailyTemperature_Tmean()+237.3,2);
            return answer;
        }

        //elevation depenedant air pressure
        //Eq.2-5
        public double pressure_P_kPa() {
            // Pressure falls with elevation. z = 0 gives 101.3 kPa, and z = 1000 gives about 90.0
            // kPa.
            return 101.3*Math.Pow(  (293 -0.0065 * z) / 293   , 5.26);
        }

        //Eq.2-6
        //only depends on atmospheric pressure -  does not depend on temperature
        public double psychrometricConstant_gamma_kPa_per_degC() {
            // At sea level this gives 0.000665 * 101.3, which is about 0.0674 kPa/°C.
            return 0.000665 * this.pressure_P_kPa();
        }


        //We will ignore stomatal and aerodynamic resistances are constants
        //wind speed at 10 m height, must be in m/s
        //  the NOAA (Richie et al.1982) provides more details.


        //multiple times in the ET calculations, an expression of temperature - probably saturated vapor pressure
        public double meanSaturationVaporPressureDerivedFromAirTemperature_eSubT_kPa() {
            return 0.6108 * Math.Exp(17.27 * this.meanDailyTemperature_Tmean() /
                                     (this.meanDailyTemperature_Tmean() + 237.3));
        }

        public double meanSaturationVaporPressureDerivedFromAirTemperature_eSubTmax_kPa() {
            return 0.6108 * Math.Exp((17.27 * Tmax) / (Tmax + 237.3));
        }

        public double meanSaturationVaporPressureDerivedFromAirTemperature_eSubTmin_kPa() {
            return 0.6108 * Math.Exp((17.27 * Tmin) / (Tmin + 237.3));
        }

        //Eq.2-11        AKA  saturated vapor pressure
        public double eSubS() {
            // Averaging es at Tmax and at Tmin gives a larger value than es at Tmean, because the
            // curve is convex.
            return (this.meanSaturationVaporPressureDerivedFromAirTemperature_eSubTmax_kPa() +
                    this.meanSaturationVaporPressureDerivedFromAirTemperature_eSubTmin_kPa()) / 2.0;
        }

        /// <summary>
        /// The branch depends on which humidities are non-NaN. If none are supplied, it falls back
        /// to es at Tmin, which treats Tmin as the dew point. Only rhMin being set also lands here,
        /// unless rhMean is set.
        /// </summary>
        public double actualVaporPressure_eSuba_kPa() {
            double vaporPressure = double.NaN;
            if (this.UseRHmax && this.UseRHmin) {
                vaporPressure = (meanSaturationVaporPressureDerivedFromAirTemperature_eSubTmin_kPa() * (rhMax / 100) +
                                 meanSaturationVaporPressureDerivedFromAirTemperature_eSubTmax_kPa() * (rhMin / 100)) / 2.0;
            }
            else if (this.UseRHmax && !this.UseRHmin) {
                vaporPressure = (meanSaturationVaporPressureDerivedFromAirTemperature_eSubTmin_kPa() *
                                 (rhMax / 100));
            }
            else if (this.UseRHmean) {
                vaporPressure = rhMean / 100 *
                                ((meanSaturationVaporPressureDerivedFromAirTemperature_eSubTmin_kPa() +
                                  meanSaturationVaporPressureDerivedFromAirTemperature_eSubTmax_kPa()) / 2.0);
            }
            else if (!this.UseRHmean) {
                vaporPressure = meanSaturationVaporPressureDerivedFromAirTemperature_eSubTmin_kPa();
            }

            return vaporPressure;
        }

        //Extraterrestial radiation:

        //Eq.2-23
        public double inverseRelativeDistanceBetweenEarthAndSun_dSubr_per_m() {
            // 0.017214... is 2π/365. For example, J = 1 gives about 1.033, and near J = 183 it
            // gives about 0.967.
            return 1 + 0.033 * Math.Cos(0.017214206321039961 * this.J);
        }

        //constant , must be in radians.
        //Eq. 2-26 is supposed to be magnetic declination for the area
        public double solarDeclination_J_radians() {
            // The result is in radians and stays within ±0.409. It is near its lowest around J =
            // 355.
            return 0.409 * Math.Sin(0.017214206321039961 * this.J - 1.39);
        }

        public double latitude_radians() {
            // Degrees to radians, π/180.
            return 0.01745329251994329444 * this.latitude_degrees;
        }

        //I hate this representation -
        //       _ω_s _
        //Eq.2-25 The     is "sunset hour angle" may be found from the equation below.
        public double sunsetHourAngle() { // the letter omega - ω_s
            // Math.Acos returns NaN if the tangent product leaves [-1, 1]. That happens at high
            // latitudes in polar day or night, and the NaN then spreads to every radiation term.
            return Math.Acos((-1 * Math.Tan(latitude_radians())) * Math.Tan(solarDeclination_J_radians()));
        }

        //Eq.2-28 extraterrestrial radiation, Ra(units=       MJ          m          SUP2          day SUP1           )  URGH!
        public double extraTerrestrialRadiation_MJ_per_m_per_m_per_day() {
            // 24*60/π converts the per-minute solar constant into a daily integral over the sunset
            // hour angle.
            return 24.0 * 60.0 / Math.PI * Gsc_MJ_per_m_per_m_per_min * inverseRelativeDistanceBetweenEarthAndSun_dSubr_per_m() *
                (sunsetHourAngle()  * Math.Sin(latitude_radians()) * Math.Sin(solarDeclination_J_radians()) +
                 Math.Cos(latitude_radians()) * Math.Cos(solarDeclination_J_radians()) * Math.Sin(sunsetHourAngle()));
        }

        //Eq.2-30
        //equations calculate the amount of radiation reaching the soil surface, but account for  clouds  and  the  less-dense  atmosphere  at  higher     elevations.
        public double clearSkySolarRadiation_MJ_per_m_per_m_per_day() {
            // Clear-sky radiation is taken as the only incoming shortwave. Rs_W_per_m2_per_day is
            // not used here.
            return (0.75 + 2 * Math.Pow(10, -5) * z) * extraTerrestrialRadiation_MJ_per_m_per_m_per_day();
        }

        //Equation 2-31                        albedo or canopy reflectance coefficient  (referred  to  as   a)     as  0.23
        public double netSolarOrNetShortwaveRadiation_MJ_per_m_per_m_per_day() {
            // With albedo 0.23, 77% of the clear-sky radiation is absorbed.
            return (1 - albedoOrCanopyReflectionCoefficient_nounits) * clearSkySolarRadiation_MJ_per_m_per_m_per_day();
        }

        //           _ R _
        //Eq. 2-33 Rnl is  the          net outgoing solar   radiation
        public double netOutgoingLongWaveSolarRadiation_MJ_per_m_per_m_per_day() {
            // The ratio of extraterrestrial to clear-sky radiation depends only on z. At z = 0 it
            // is 1/0.75, so the cloud factor is 1.35/0.75 - 0.35 = 1.45. A NaN vapor pressure
            // gives NaN here.
            return stefanBoltzmassConstant_MJ_per_K_per_K_per_K_per_K_per_m_per_m_per_day * ((Math.Pow(this.Tmax + 273.16,4) + Math.Pow(this.Tmin + 273.16,4))/2) * (0.34 - 0.14*Math.Sqrt(this.actualVaporPressure_eSuba_kPa())) * ((1.35 * this.extraTerrestrialRadiation_MJ_per_m_per_m_per_day()/this.clearSkySolarRadiation_MJ_per_m_per_m_per_day()) - (0.35) );
        }

        //Eq. 2-32 net radiation
        public double netRadiation_MJ_per_m_per_m_per_day() {
            return netSolarOrNetShortwaveRadiation_MJ_per_m_per_m_per_day() -
                   netOutgoingLongWaveSolarRadiation_MJ_per_m_per_m_per_day();
        }

        //Soil Heat Flux Density
        //Eq.2-34      ignore this for a daily               value      =        0.
        public double soilHeatFluxDensity() {
            // Taken as 0 for a daily step, so G never appears in the final sum.
            return 0;
        }

        //Eq 2-29            W         m           =  W                       = 1    SUP2   mm    SUP2   d      SUP1   lambdaSub_
        //1  SUP2  mm  SUP2  d SUP1  lambda    w
        //=  0.408       _MJ_/mSUP2_ /d
        //   W        SUP    -  1               SUP2       =  MJ       m                              =0.408             -SUP2-d SUP1                                      mm
        public double netRadiation_mm() {
            // 0.408 is 1/λ and converts MJ/m2 into mm of evaporated water.
            return 0.408 * netRadiation_MJ_per_m_per_m_per_day();
        }

        //Eq.  2-36 RADIATION TERM for            _ET r  _3,  pg19                       Radiation term: Thanks NOAA.
        public double etSubrad_mm_per_day() {
            // DT() weights net radiation by delta over the full denominator.
            return DT() * (netRadiation_mm());
        }

        public double PT() {
            // Wind weighting: γ over delta + γ(1 + 0.34·u2).
            double result = psychrometricConstant_gamma_kPa_per_degC() / (delta() + psychrometricConstant_gamma_kPa_per_degC() * (1  + (0.34 * windSpeed_uSub2_m_per_s())));
            return result;
        }

        public double TT() {
            // This is 900/(Tmean + 273) * u2.
            double result = ((900 / (this.meanDailyTemperature_Tmean() + 273)) * windSpeed_uSub2_m_per_s());
            return result;
        }

        public double DT() {
            // Radiation weighting: delta over the same denominator as PT().
            double result = delta() / (delta() + psychrometricConstant_gamma_kPa_per_degC() * (1 + (0.34 * windSpeed_uSub2_m_per_s())));
            return result;
        }

        //Eq.  2-38 WIND term for            _ET r  _,         3,   pg19
        public double etSubwind_mm_per_day() {
            // The wind term is zero when es equals ea, that is, when the air is saturated.
            return PT() * TT() * (eSubS()  - actualVaporPressure_eSuba_kPa());
        }

        //Eq. 2-35 reference    evapotranspiration,          ET r,      mm per day.
        public double referenceEvapotranspiration() {
            // The result is in mm per day and is the sum of the wind and radiation terms.
            return this.etSubwind_mm_per_day() + this.etSubrad_mm_per_day();
        }

        //Thanks
        //http://cals.arizona.edu/pubs/water/az1361.pdf  for being the most understood (possibly not valid anymore) version of https://swat.tamu.edu/media/99192/ch16.pdf
        //https://en.wikipedia.org/wiki/Radiation_proteomics
        //http://www.fao.org/docrep/X0490E/x0490e07.htm#calculation%20procedure
        //https://en.wikipedia.org/wiki/Brunt%27s_formula
        //Thanks to http://www.fao.org/docrep/X0490E/x0490e0b.htm  and adjust the wind measurements at 10m above the soil to 10m above the atmosphere, which is what the video calls for
        //The Surface Energy Balance (SEB) https://www.icess.ucsb.edu/modis/EXT/seb.html

        //Turbulent Exchange:  https://en.wikipedia.org/wiki/Turbulence  https://en.wikipedia.org/wiki/Mixing_length

        //https://en.wikipedia.org/wiki/Raoult%27s_law

        //https://www.sciencedirect.com/science/article/pii/S2351989416300291
        //https://www.sciencedirect.com/science/article/pii/S2351989416300291
    }
}
