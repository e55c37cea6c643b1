/*
 * Converts a double between measurement units, mainly through the ConvertUnits extension method on
 * double. ConvertUnits first handles missing unit strings. It then lowercases both units and
 * returns early for zero or for identical units. Otherwise it looks up a one-way converter lambda
 * keyed by the (from, to) pair in the static Conversions table. The constants give named factors,
 * and a few of the table entries use them. Any pair with no entry in the table raises an exception
 * rather than returning a guess.
 */
using CropRecordsPCL.Prescriptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Helper
{
    public static class UnitConversion
    {
        /// <summary>
        /// Used by the "lb/gal us" and "lb/gal imp" entries: 10 lb/gal US divided by
        /// 0.8326741881485 gives about 12.01 lb/gal imp, and multiplying takes it back.
        /// </summary>
        public const double ImperialGallonsPerUSGallon = 0.8326741881485;
        public const double KilogramsPerPound = 0.453592;      // kg per lb.
        /// <summary>
        /// Used by the ("lb", "tonnes") entry, so 1000 lb becomes 0.453592 tonnes.
        /// </summary>
        public const double TonnesPerPound = 0.000453592;      // tonne per lb.
        public const double LbsPerTonne = 2204.62;
        /// <summary>
        /// The 2000 lb short ton, used by the ("lb", "ton") entry, so 5000 lb becomes 2.5 ton.
        /// </summary>
        public const double LbsPerTon = 2000;
        public const double LbsPerKg = 2.20462;              // lbs per kg
        /// <summary>
        /// Uses the same 2000 lb ton as the ("kg", "ton") entry, which divides by 907.185.
        /// </summary>
        public const double KgPerTon = 907.185;      // kg per 2000lb.
        public const double KgPerTonne = 1000;
        /// <summary>
        /// AC_PER_HA holds acres per hectare (2.47105), the inverse of hectares per acre.
        /// </summary>
        public const double
            L_PER_IMP_GAL = 4.54609,             // litres per Imperial (UK) gallon
            LPerGalUs = 3.78541,
            KG_PER_LB = 0.453592,              // kg per Pound
            AC_PER_HA = 2.47105;
        /// <summary>
        /// Lowercased from-units where zero is a real reading, not an empty amount; ConvertUnits
        /// skips its zero shortcut for these, so 0 °C still reaches the table and comes out as 32
        /// degf.
        /// </summary>
        private static readonly string[] TemperatureUnits = new[] { "°f", "degf", "°c", "degc", "c", "deg", "f" };

        /// <summary>
        /// Keys must be lowercase because ConvertUnits lowercases both units before the lookup, and
        /// matching is exact, so "ac " with a trailing space finds nothing. Each entry works in one
        /// direction only, so a reverse conversion needs its own key. For example, ("ac", "ha")
        /// turns 10 into 4.04686, and ("ha", "ac") turns it back into about 10. Reciprocal entries
        /// such as ("kg/l", "usgal/tonne") compute 264.172 / value; a zero value never gets here
        /// because ConvertUnits returns 0 first.
        /// </summary>
        private static readonly Dictionary<(string FromUnit, string ToUnit), Func<double, double>> Conversions = new Dictionary<(string, string), Func<double, double>>
        {
            { ("ac", "ha"),            (value) => { return value * 0.404686;                    } },
            { ("ac", "m^2"),           (value) => { return value / 0.00024710538146717;          } },
            { ("acre", "hectare"),     (value) => { return value * 0.404686;                    } },
            { ("acre", "hectares"),    (value) => { return value * 0.404686;                    } },
            { ("acres", "hectare"),    (value) => { return value * 0.404686;                    } },
            { ("acres", "hectares"),   (value) => { return value * 0.404686;                    } },
            { ("bu", "bu1ac-1"),       (value) => { return value;                                } },
            { ("c", "degc"),           (value) => { return value;                                } },
            { ("c", "degf"),           (value) => { return value * 1.8 + 32;                     } },
            { ("c", "k"),              (value) => { return value + 273.16;                        } },
            { ("cm", "in"),            (value) => { return value / 2.54;                         } },
            { ("cm", "m"),             (value) => { return value / 100;                          } },
            { ("cm", "mm"),            (value) => { return value * 10;                           } },
            { ("cm/cm", "in/ft"),      (value) => { return value * 12;                           } },
            { ("cm/cm", "mm/100mm"),   (value) => { return value * 100;                          } },
            { ("cm/cm", "mm/120mm"),   (value) => { return value * 120;                          } },
            { ("cm/cm", "mm/120cm"),   (value) => { return value * 1200;                         } },
            { ("cm/cm", "mm/30cm"),    (value) => { return value * 300;                          } },
            { ("cm/cm", "%"),          (value) => { return value * 100;                          } },
            { ("deg", "degrees"),      (value) => { return value;                          } },
            { ("f", "degc"),           (value) => { return (value - 32) * 5.0 / 9.0;             } },
            { ("f", "degf"),           (value) => { return value;                                } },
            { ("feet", "m"),           (value) => { return value / 3.2808;                       } },
            { ("ft", "m"),             (value) => { return value / 3.2808;                       } },
            { ("g1ha-1", "g/ha"),         (value) => { return value ;                                } },
            { ("gal1ac-1", "ml/ha"),      (value) => { return value * 9353.924438998381 ;            } },
            { ("g/ha", "lb1ac-1"),        (value) => { return value / 1120.8512;                     } },
            { ("g/ha", "lb/ac"),       (value) => { return value / 1120.8512;                    } },
            { ("h", "nounit"),          (value) => { return value ;                               } },
            { ("ha", "ac"),            (value) => { return value * 2.4710538146717;              } },
            { ("ha", "acre"),          (value) => { return value * 2.4710538146717;              } },
            { ("hectare", "acre"),     (value) => { return value * 2.4710538146717;              } },
            { ("hectare", "acres"),    (value) => { return value * 2.4710538146717;              } },
            { ("hectares", "acre"),    (value) => { return value * 2.4710538146717;              } },
            { ("hectares", "acres"),   (value) => { return value * 2.4710538146717;              } },
            { ("in", "cm"),            (value) => { return value * 2.54;                         } },
            { ("in", "m"),             (value) => { return value * 0.0254;                       } },
            { ("in", "mm"),            (value) => { return value * 25.4;                         } },
            { ("kg", "lb"),            (value) => { return value / 0.453592;                     } },
            { ("kg", "ton"),           (value) => { return value / 907.185;                      } },
            { ("kg", "tonne"),         (value) => { return value * 0.001;                        } },
            { ("kg/l", "usgal/tonne"), (value) => { return 264.172 / value;                      } },
            { ("kg", "tonnes"),        (value) => { return value * 0.001;                        } },
            { ("kgs", "tonne"),        (value) => { return value * 0.001;                        } },
            { ("kgs", "tonnes"),       (value) => { return value * 0.001;                        } },
            { ("km/h", "m/s"),         (value) => { return value / 3.6;                          } },
            { ("km1hr-1", "km/h"),        (value) => { return value ;                                } },
            { ("km1hr-1", "km1hr-1"),     (value) => { return value ;                                } },
            { ("lb", "kg"),            (value) => { return value * 0.453592;                     } },
            { ("lb", "ton"),           (value) => { return value / LbsPerTon;                    } },
            { ("lb", "tonnes"),        (value) => { return value * TonnesPerPound;               } },
            { ("lb/gal us", "lb/gal imp"),(value) => { return value / ImperialGallonsPerUSGallon;} },
            { ("lb/gal imp", "lb/gal us"),(value) => { return value * ImperialGallonsPerUSGallon;} },
            { ("liter", "ml"),         (value) => { return value * 1000;                         } },
            { ("litre", "ml"),         (value) => { return value * 1000;                         } },
            { ("lb1ac-1", "g/ha"),         (value) => { return value * 1120.8512;                     } },
            { ("m", "cm"),             (value) => { return value * 100;                          } },
            { ("m", "feet"),           (value) => { return value * 3.2808;                       } },
            { ("m", "ft"),             (value) => { return value * 3.2808;                                } },
            { ("m", "in"),             (value) => { return value / 0.0254;                       } },
            { ("m", "mm"),             (value) => { return value * 1000;                         } },
            { ("manat_per_mm", "manat_per_cm"), (value) => { return value*10; } },
            { ("mbar", "kpa"),             (value) => { return value * 0.1;                         } },
            { ("mi1hr-1", "km/h"),        (value) => { return value * 1.609344;} },
            { ("min", "nounit"),               (value) => { return value ;                               } },
            { ("mg", "kg"),            (value) => { return value / 1000000;                      } },
            { ("ml", "litre"),         (value) => { return value / 1000;                         } },
            { ("ml", "liter"),         (value) => { return value / 1000;                         } },
            { ("ml1ha-1", "ml/ha"),       (value) => { return value ;                                } },
            { ("mm", "cm"),            (value) => { return value / 10;                           } },
            { ("mm", "m"),             (value) => { return value / 1000;                          } },
            { ("mm1sec-1", "km/h"),       (value) => { return value * 0.0036;} },
            { ("mm/hr", "mm/s"),       (value) => { return value / 3600;                         } },
            { ("mm/100mm", "%"),          (value) => { return value;                                } },
            { ("m/s", "km/h"),         (value) => { return value * 3.6;                          } },
            { ("m^2", "acre"),         (value) => { return value*0.00024710538146717;            } },
            { ("m^2", "acres"),        (value) => { return value*0.00024710538146717;            } },
            { ("nounit", "unitless"),      (value) => { return value;                                } },
            { ("nounits", "unitless"),     (value) => { return value;                                } },
            { ("percent", "%"),        (value) => { return value;                                } },
            { ("percent", "%age"),     (value) => { return value;                                } },
            { ("percentage", "%"),     (value) => { return value;                                } },
            { ("percentage", "%age"),  (value) => { return value;                                } },
            { ("ppm", "%"),            (value) => { return value/10000;                                } },
            { ("prcnt", "%"),          (value) => { return value;                                } },
            { ("seeds1ac-1", "seeds/acre"),               (value) => { return value;                 } },
            { ("seeds1ha-1", "seeds/acre"),               (value) => { return value*0.40468564223999853;                 } },
            { ("usgal/tonne", "kg/l"), (value) => { return 264.172 / value;                      } },
            { ("°c", "degc"),          (value) => { return value;                                } },
            { ("°c", "degf"),          (value) => { return value * 1.8 + 32;                     } },
            { ("°f", "degc"),          (value) => { return (value - 32) * 5.0 / 9.0;             } },
            { ("°f", "degf"),          (value) => { return value;                                } },
            { ("%", "percent"),        (value) => { return value;                                } },
            { ("%age", "percent"),     (value) => { return value;                                } },
            { ("lb1sec-1", "mg1sec-1"),     (value) => { return value * 453592.37;               } },
        };
        /// <summary>
        /// Returns the converted value or throws. An empty from-unit is accepted only for the
        /// "nounit" target, or for a 0–1 value headed to "percent".
        /// </summary>
        public static double ConvertUnits(this double value, string suppliedFromUnit, string suppliedToUnit)
        {


            // If both units are null or empty, the call throws, even for a zero value.
            if (string.IsNullOrEmpty(suppliedFromUnit) && string.IsNullOrEmpty(suppliedToUnit))
            {
                throw new Exception($"No units are defined in ConvertUnits. i.e fromUnit and toUnit are both NULL/empty. Value = {value}, fromUnit = {suppliedFromUnit}, toUnit = {suppliedToUnit}");
            }

            // Only the from-unit is missing here; just two target cases are allowed through, and
            // every other target throws.
            if (string.IsNullOrEmpty(suppliedFromUnit))
            {
                // The comparison is case-insensitive, so "NoUnit" also returns the value
                // unchanged.
                if (suppliedToUnit.ToLower() == "nounit")
                {
                    return value;
                }

                // Assume percentage if value is 0-1.
                if (value >= 0 && value <= 1 && suppliedToUnit.ToLower() == "percent")
                {
                    // For example, 0.25 becomes 25. A value of 1.5 with "percent" falls through to
                    // the exception below.
                    return value * 100;
                }

                throw new Exception($"From units are not defined in ConvertUnits. i.e from is NULL. Value = {value} toUnit = {suppliedToUnit}");
            }




            // The from-unit is known at this point, so a missing to-unit is the only case left to
            // reject.
            if (string.IsNullOrEmpty(suppliedToUnit))
            {
                throw new Exception($"To units are not defined in ConvertUnits. i.e. to is NULL. Value = {value} and from unit is {suppliedFromUnit}");
            }

            // Lowercasing lets "Ac" and "HA" match the ("ac", "ha") key; ToLower uses the current
            // culture.
            string fromUnit = suppliedFromUnit.ToLower();
            string toUnit = suppliedToUnit.ToLower();

            // Zero returns 0 before the table lookup, so 0 passes even for a pair with no entry.
            // Temperature units are excluded because 0 °F is not 0 degc.
            if (value == 0 && !TemperatureUnits.Contains(fromUnit))
                return 0;

            // Units that match after lowercasing need no entry, so "KG" to "kg" returns the value
            // as it is.
            if (fromUnit == toUnit)
                return value;

            (string, string) key = (fromUnit, toUnit);

            // Only the exact (from, to) pair is tried; the code does not chain conversions through
            // an intermediate unit.
            if (Conversions.TryGetValue(key, out Func<double, double> converter))
            {
                return converter(value);
            }
            else
            {
                throw new Exception("You need to add a conversion for '" + fromUnit + "' to '" + toUnit + "' in convertUnits. It is not defined currently. Was trying to convert the value " + value + ".");
            }
        }
    }
}
