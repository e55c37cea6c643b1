/*
 * Maps fertilizer data and derives values from it. FertilizerDto holds a fertilizer's names,
 * units, density and nutrient content, and the extensions copy those fields to and from any
 * IFertilizerProperties. They also convert density into pounds per gallon, build nutrient and
 * product views, and choose display units. The nutrient conversions read the same eleven nutrient
 * fields, and the unit choosers fall back from the stored defaults to a rule based on Liquid.
 */
using System;
using System.Linq;

namespace CropRecordsPCL.Models
{
    public class FertilizerDto : IFertilizerProperties
    {
        public string ColDescLine1 { get; set; }
        public string ColDescLine2 { get; set; }
        public string DefaultUnits { get; set; }
        public string DefaultUnitsMetric { get; set; }
        public string Description { get; set; }
        public Guid FertilizerID { get; set; }
        public string FertilizerName { get; set; }
        public double GallonsUSPerTonne { get; set; }
        public bool Liquid { get; set; }

        public bool Obsolete { get; set; }
        public string Packaging { get; set; }
        public string VRShortName { get; set; }
        /// <summary>
        /// N, P, K and S are whole numbers, while the nutrients from Cu onward are doubles.
        /// </summary>
        public int N { get; set; }
        public int P { get; set; }
        public int K { get; set; }
        public int S { get; set; }
        public double Cu { get; set; }
        public double B { get; set; }
        public double Zn { get; set; }
        public double Mn { get; set; }
        public double Fe { get; set; }
        public double Mg { get; set; }
        public double Ca { get; set; }
    }

    public static class FertilizerPropertiesExtensions
    {
        /// <summary>
        /// Copies all 23 properties into a new FertilizerDto, FertilizerID included.
        /// </summary>
        public static FertilizerDto ToDto(this IFertilizerProperties that)
        {
            return new FertilizerDto()
            {
                FertilizerID = that.FertilizerID,
                ColDescLine1 = that.ColDescLine1,
                ColDescLine2 = that.ColDescLine2,
                DefaultUnits = that.DefaultUnits,
                DefaultUnitsMetric = that.DefaultUnitsMetric,
                Description = that.Description,
                FertilizerName = that.FertilizerName,
                GallonsUSPerTonne = that.GallonsUSPerTonne,
                Liquid = that.Liquid,
                Obsolete = that.Obsolete,
                Packaging = that.Packaging,
                VRShortName = that.VRShortName,
                N = that.N,
                P = that.P,
                K = that.K,
                S = that.S,
                Cu = that.Cu,
                B = that.B,
                Zn = that.Zn,
                Mn = that.Mn,
                Fe = that.Fe,
                Mg = that.Mg,
                Ca = that.Ca
            };
        }

        public static void FromDto(this IFertilizerProperties that, IFertilizerProperties dto, bool includeId = false)
        {
            that.ColDescLine1 = dto.ColDescLine1;
            that.ColDescLine2 = dto.ColDescLine2;
            that.DefaultUnits = dto.DefaultUnits;
            that.DefaultUnitsMetric = dto.DefaultUnitsMetric;
            that.Description = dto.Description;
            that.FertilizerName = dto.FertilizerName;
            that.GallonsUSPerTonne = dto.GallonsUSPerTonne;
            that.Liquid = dto.Liquid;
            that.Obsolete = dto.Obsolete;
            that.Packaging = dto.Packaging;
            that.VRShortName = dto.VRShortName;
            that.N = dto.N;
            that.P = dto.P;
            that.K = dto.K;
            that.S = dto.S;
            that.Cu = dto.Cu;
            that.B = dto.B;
            that.Zn = dto.Zn;
            that.Mn = dto.Mn;
            that.Fe = dto.Fe;
            that.Mg = dto.Mg;
            that.Ca = dto.Ca;

            // The ID is copied only on request, so a plain FromDto overwrites contents but keeps
            // the target's identity.
            if (includeId)
            {
                that.FertilizerID = dto.FertilizerID;
            }
        }

        /// <summary>
        /// Takes pounds per US gallon as in LbsPerUsGallon and divides by 0.832674. With
        /// GallonsUSPerTonne 200 that is 2204.62262 / 200, about 11.023, then about 13.238. A zero
        /// density returns 0 instead of dividing by zero.
        /// </summary>
        public static double LbsPerImperialGallon(this IFertilizerProperties source)
        {
            if (source.GallonsUSPerTonne == 0)
                return 0;
            else
                return (1d / source.GallonsUSPerTonne * 2204.62262) / 0.832674;
        }

        /// <summary>
        /// Pounds per tonne divided by US gallons per tonne gives pounds per US gallon; 250 gallons
        /// per tonne gives about 8.818. A zero density returns 0.
        /// </summary>
        public static double LbsPerUsGallon(this IFertilizerProperties source)
        {
            if (source.GallonsUSPerTonne == 0)
                return 0;
            else
                return (1d / source.GallonsUSPerTonne * 2204.62262); // conversion factor from metric tonne to pounds
        }

        /// <summary>
        /// The factory is asked for the Actual N unit only when DefaultUnits is exactly that
        /// string, and rescaling happens only when it returns LbsPerAcreActualN. Each nutrient is
        /// then multiplied by 100 / N, so N becomes 100 and the others keep their ratio to it. For
        /// example, N 11 and P 52 give N 100 and P about 472.7. Any other unit returns the raw
        /// values from ToNutrients.
        /// </summary>
        public static NutrientsDto ToNutrientNormalizedRatios(this IFertilizerProperties source)
        {
            // Gather nutrient ratios to multiplier; normalize to percents so we can use it in a multiplier
            string unitOfMeasurement = source.DefaultUnits == "lbs/ac Actual N" ? "lbs/ac Actual N" : "lbs/ac";
            RatePerAreaUnitOfMeasure sourceRateArea = RatePerAreaUOMFactory.GetRatePerAreaUOM(unitOfMeasurement);

            // Multiply by the N ratio, otherwise, just result with what we got
            if (sourceRateArea is LbsPerAcreActualN)
            {
                return source.ToNutrients().ForEachNutrient(x =>
                {
                    return sourceRateArea is LbsPerAcreActualN
                        ? x * 100d / source.N
                        : x;
                }).ToDto();
            }

            return source.ToNutrients().ToDto();
        }

        /// <summary>
        /// Reads the same eleven nutrient fields as ToNutrients, but into an NPKS_Percent.
        /// </summary>
        public static NPKS_Percent ToNpks(this IFertilizerProperties source)
        {
            return new NPKS_Percent()
            {
                N = source.N,
                P = source.P,
                K = source.K,
                S = source.S,
                Cu = source.Cu,
                B = source.B,
                Zn = source.Zn,
                Mn = source.Mn,
                Fe = source.Fe,
                Mg = source.Mg,
                Ca = source.Ca,
            };
        }

        public static NutrientsDto ToNutrients(this IFertilizerProperties source)
        {
            return new NutrientsDto()
            {
                N = source.N,
                P = source.P,
                K = source.K,
                S = source.S,
                Cu = source.Cu,
                B = source.B,
                Zn = source.Zn,
                Mn = source.Mn,
                Fe = source.Fe,
                Mg = source.Mg,
                Ca = source.Ca
            };
        }

        /// <summary>
        /// A null FertilizerName becomes an empty string, surrounding whitespace is trimmed, and
        /// VRShortName is passed through unchanged.
        /// </summary>
        public static ProductItemDto ToProductItem(this IFertilizerProperties source)
        {
            return new ProductItemDto()
            {
                Id = source.FertilizerID,
                Type = nameof(IFertilizerProperties),
                Label = "Fertilizer",
                Description = (source.FertilizerName ?? "").Trim(),
                ShortDescription = source.VRShortName
            };
        }

        /// <summary>
        /// Order matters: the Actual N unit wins, then any non-empty DefaultUnits. Only with no
        /// default does Liquid pick "gal/ac US" or "lbs/ac".
        /// </summary>
        public static string GetImperialUnits(this IFertilizerProperties source)
        {
            if (source.DefaultUnits == "lbs/ac Actual N")
            {
                return "lbs/ac Actual N";
            }

            if (!string.IsNullOrEmpty(source.DefaultUnits))
            {
                return source.DefaultUnits;
            }

            return source.Liquid ? "gal/ac US" : "lbs/ac";
        }

        /// <summary>
        /// Actual N fertilizers report "kg/ha" and ignore DefaultUnitsMetric. Otherwise a non-empty
        /// metric default is used, else Liquid picks "L/ha" or "kg/ha".
        /// </summary>
        public static string GetMetricUnits(this IFertilizerProperties source)
        {
            if (source.DefaultUnits == "lbs/ac Actual N")
            {
                return "kg/ha";
            }

            if (!string.IsNullOrEmpty(source.DefaultUnitsMetric))
            {
                return source.DefaultUnitsMetric;
            }

            return source.Liquid ? "L/ha" : "kg/ha";
        }
    }
}
