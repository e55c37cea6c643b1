/*
 * Holds nutrient amounts per acre for an application, together with the MicroNutrient helper that
 * both this type and NPKS_Percent use for display. The constructors turn a percent analysis and a
 * product rate into amounts as percent × rate / 100, starting from NPKS_Percent, SolverNutrients
 * or NutrientQuantitySet. A NaN or infinite rate gives zero amounts. ToString and
 * GetMicroNutrientString share one private builder, and the operators and ToMetricString return
 * new scaled or summed instances.
 */
using CropRecordsPCL.Nutrients;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{

    /// <summary>
    /// Holds one non-zero extra nutrient with its display strings. The comparison is made from
    /// other to this, so sorting puts larger percents first.
    /// </summary>
    class MicroNutrient : IComparable<MicroNutrient>
    {
        internal double Percent { get; set; }
        internal string LongName { get; set; } = "";
        internal string ShortName { get; set; } = "";

        public MicroNutrient(double percent, string longName, string shortName)
        {
            Percent = percent;
            LongName = longName;
            ShortName = shortName;
        }

        int IComparable<MicroNutrient>.CompareTo(MicroNutrient other)
        {
            return other.Percent.CompareTo(Percent);
        }

        /// <summary>
        /// Formats the value with at most one decimal; 2 with "B" and "Boron" gives the short name
        /// "2B" and the long name "2 Boron". The constructor takes the long name before the short
        /// one, which is why the arguments appear in swapped order.
        /// </summary>
        internal static MicroNutrient GetMicroNutrient(double nutrientPct, string shortAbbrev, string longAbbrev)
        {
            return new MicroNutrient(
                    nutrientPct, $"{nutrientPct:0.#} {longAbbrev}", $"{nutrientPct:0.#}{shortAbbrev}");
        }
    }

    public class NPKS_lbsPerAcre
    {
        /// <summary>
        /// N to S hold whole pounds, while the fields below keep their fractions.
        /// </summary>
        public int N = 0;
        public int P = 0;
        public int K = 0;
        public int S = 0;
        public double Cu = 0;
        public double B = 0;
        public double Zn = 0;
        public double Mn = 0;
        public double Fe = 0;
        public double Mg = 0;
        public double Ca = 0;
        public double CCE = 0;
        public double OrganicCarbon = 0;
        /// <summary>
        /// Returns the short micronutrient list prefixed with "+ ", for example "+ 2B, 0.5Zn", or
        /// an empty string when no extra field is non-zero.
        /// </summary>
        public string GetMicroNutrientString()
        {
            GetMicroNutrientString(out string shortMicroNutrientsString, out string longMicroNutrientsString);
            if (!string.IsNullOrWhiteSpace(shortMicroNutrientsString))
            {
                shortMicroNutrientsString = "+ " + shortMicroNutrientsString;
            }
            return shortMicroNutrientsString;
        }
        /// <summary>
        /// Scales by 1.121, close to the factor for lbs/ac to kg/ha, and formats the result. N to S
        /// are rounded again, so 100 lbs of N shows as 112.
        /// </summary>
        public string ToMetricString()
        {
            NPKS_lbsPerAcre a = this * 1.121;
            return a.ToString();
        }

        /// <summary>
        /// Uses the same layout as NPKS_Percent.ToString: the grade alone when the extra fields sum
        /// to zero, the long names alone when the grade is 0-0-0-0, and otherwise "grade + short
        /// list".
        /// </summary>
        public override string ToString()
        {
            string  shortNutrientsString = $"{N}-{P}-{K}-{S}", 
                    shortMicroNutrientsString,  longMicroNutrientsString;
            if (Cu + B + Zn + Mn + Fe + Mg + Ca + CCE + OrganicCarbon == 0)
            {
                return shortNutrientsString;
            }
            GetMicroNutrientString(out shortMicroNutrientsString, out longMicroNutrientsString);
            if (shortNutrientsString == "0-0-0-0")
            {
                if (longMicroNutrientsString != "")
                {
                    return longMicroNutrientsString;
                } 
                return shortNutrientsString;
            } 
            return $"{shortNutrientsString} + {shortMicroNutrientsString}"; 
        }

        /// <summary>
        /// Collects each non-zero extra field, sorts the list in descending order and joins the
        /// short and long names with ", ". Here Mg and Ca are rounded to whole numbers along with
        /// CCE and OrganicCarbon, whereas NPKS_Percent rounds only CCE and OrganicCarbon.
        /// </summary>
        void GetMicroNutrientString(out string shortMicroNutrientsString, out string longMicroNutrientsString)
        {
            List<MicroNutrient> microNutrients = new List<MicroNutrient>();
            if (Cu != 0)
            {
                microNutrients.Add(MicroNutrient.GetMicroNutrient(     Cu, "Cu", "Cu"));
            }
            if (B != 0)
            {
                microNutrients.Add(MicroNutrient.GetMicroNutrient(     B, "B", "Boron"));
            }
            if (Zn != 0)
            {
                microNutrients.Add(MicroNutrient.GetMicroNutrient(     Zn, "Zn", "Zn"));
            }
            if (Mn != 0)
            {
                microNutrients.Add(MicroNutrient.GetMicroNutrient(     Mn, "Mn", "Mn"));
            }
            if (Fe != 0)
            {
                microNutrients.Add(MicroNutrient.GetMicroNutrient(     Fe, "Fe", "Fe"));
            }
            if (Mg != 0)
            {
                microNutrients.Add(MicroNutrient.GetMicroNutrient(Math.Round(Mg), "Mg", "Mg"));
            }
            if (Ca != 0)
            {
                microNutrients.Add(MicroNutrient.GetMicroNutrient(Math.Round(Ca), "Ca", "Ca"));
            }
            if (CCE != 0)
            {
                microNutrients.Add(MicroNutrient.GetMicroNutrient(Math.Round(CCE), "CCE", "CCE"));
            }
            if (OrganicCarbon != 0)
            {
                microNutrients.Add(MicroNutrient.GetMicroNutrient(Math.Round(OrganicCarbon), "SOC", "OrganicCarbon"));
            }

            microNutrients.Sort();

            shortMicroNutrientsString = "";
            longMicroNutrientsString = "";
            foreach (var microNutrient in microNutrients)
            {
                if (shortMicroNutrientsString != "")
                {
                    shortMicroNutrientsString += ", ";
                }
                shortMicroNutrientsString += microNutrient.ShortName;

                if (longMicroNutrientsString != "")
                {
                    longMicroNutrientsString += ", ";
                }
                longMicroNutrientsString += microNutrient.LongName;
            }
        }
        public NPKS_lbsPerAcre()
        {

        }
        /// <summary>
        /// Scales the set by lbsPerAcre and then by 0.01, which gives percent × rate / 100; a NaN
        /// or infinite rate is treated as 0. Example: 46% N at 100 lbs/ac gives 46 lbs of N,
        /// rounded to an int by Convert.ToInt32.
        /// </summary>
        public NPKS_lbsPerAcre(NutrientQuantitySet npks_percent, double lbsPerAcre)
        {
            if(double.IsNaN(lbsPerAcre) || double.IsInfinity(lbsPerAcre))
            {
                lbsPerAcre = 0;
            }
            npks_percent.MultiplyBy(lbsPerAcre);
            npks_percent.MultiplyBy(0.01);
            N = Convert.ToInt32(npks_percent.GetNutrientQuantity(new Nutrient_N()).Quantity.Value);
            P = Convert.ToInt32(npks_percent.GetNutrientQuantity(new Nutrient_P()).Quantity.Value);
            K = Convert.ToInt32(npks_percent.GetNutrientQuantity(new Nutrient_K()).Quantity.Value);
            S = Convert.ToInt32(npks_percent.GetNutrientQuantity(new Nutrient_S()).Quantity.Value);
            Cu = npks_percent.GetNutrientQuantity(new Nutrient_Cu()).Quantity.Value;
            B = npks_percent.GetNutrientQuantity(new Nutrient_B()).Quantity.Value;
            Zn = npks_percent.GetNutrientQuantity(new Nutrient_Zn()).Quantity.Value;
            Mn = npks_percent.GetNutrientQuantity(new Nutrient_Mn()).Quantity.Value;
            Fe = npks_percent.GetNutrientQuantity(new Nutrient_Fe()).Quantity.Value;
            Mg = npks_percent.GetNutrientQuantity(new Nutrient_Mg()).Quantity.Value;
            Ca = npks_percent.GetNutrientQuantity(new Nutrient_Ca()).Quantity.Value;
            CCE = npks_percent.GetNutrientQuantity(new Nutrient_CCE()).Quantity.Value;
            OrganicCarbon = npks_percent.GetNutrientQuantity(new Nutrient_SOC()).Quantity.Value;
        }

        /// <summary>
        /// Reads quantities from a set that already holds amounts. N to S are rounded with
        /// Math.Round, midpoints to even, and then cast to int.
        /// </summary>
        public NPKS_lbsPerAcre(NutrientQuantitySet npks_percent)
        {
            N = (int)Math.Round(npks_percent.GetNutrientQuantity(new Nutrient_N()).Quantity.Value);
            P = (int)Math.Round(npks_percent.GetNutrientQuantity(new Nutrient_P()).Quantity.Value);
            K = (int)Math.Round(npks_percent.GetNutrientQuantity(new Nutrient_K()).Quantity.Value);
            S = (int)Math.Round(npks_percent.GetNutrientQuantity(new Nutrient_S()).Quantity.Value);
            Cu = npks_percent.GetNutrientQuantity(new Nutrient_Cu()).Quantity.Value;
            B = npks_percent.GetNutrientQuantity(new Nutrient_B()).Quantity.Value;
            Zn = npks_percent.GetNutrientQuantity(new Nutrient_Zn()).Quantity.Value;
            Mn = npks_percent.GetNutrientQuantity(new Nutrient_Mn()).Quantity.Value;
            Fe = npks_percent.GetNutrientQuantity(new Nutrient_Fe()).Quantity.Value;
            Mg = npks_percent.GetNutrientQuantity(new Nutrient_Mg()).Quantity.Value;
            Ca = npks_percent.GetNutrientQuantity(new Nutrient_Ca()).Quantity.Value;
            CCE = npks_percent.GetNutrientQuantity(new Nutrient_CCE()).Quantity.Value;
            OrganicCarbon = npks_percent.GetNutrientQuantity(new Nutrient_SOC()).Quantity.Value;
        }


        /// <summary>
        /// Applies the same percent × rate / 100 arithmetic to SolverNutrients. CCE and
        /// OrganicCarbon are not set here and stay 0, and a NaN or infinite rate leaves every field
        /// at 0.
        /// </summary>
        public NPKS_lbsPerAcre(SolverNutrients npks_percent, double lbsPerAcre)
        {

            if (!double.IsNaN(lbsPerAcre) && !double.IsInfinity(lbsPerAcre))
            {
                N = Convert.ToInt32(npks_percent.N * lbsPerAcre / 100.0);
                P = Convert.ToInt32(npks_percent.P * lbsPerAcre / 100.0);
                K = Convert.ToInt32(npks_percent.K * lbsPerAcre / 100.0);
                S = Convert.ToInt32(npks_percent.S * lbsPerAcre / 100.0);
                Cu = npks_percent.Cu * lbsPerAcre / 100.0;
                B = npks_percent.B * lbsPerAcre / 100.0;
                Zn = npks_percent.Zn * lbsPerAcre / 100.0;
                Mn = npks_percent.Mn * lbsPerAcre / 100.0;
                Fe = npks_percent.Fe * lbsPerAcre / 100.0;
                Mg = npks_percent.Mg * lbsPerAcre / 100.0;
                Ca = npks_percent.Ca * lbsPerAcre / 100.0;
            }
        }
        /// <summary>
        /// A NaN or infinite rate, such as one produced by a zero N percent in an Actual-N
        /// conversion, gives all-zero amounts. Otherwise each field is percent × lbsPerAcre / 100,
        /// so 18-46-0-0 at 200 lbs/ac gives N=36 and P=92.
        /// </summary>
        public NPKS_lbsPerAcre(NPKS_Percent npks_percent, double lbsPerAcre)
        {

            if (double.IsNaN(lbsPerAcre))
            {
                N = 0;
                P = 0;
                K = 0;
                S = 0;
                Cu = 0;
                B = 0;
                Zn = 0;
                Mn = 0;
                Fe = 0;
                Mg = 0;
                Ca = 0;
                CCE = 0;
                OrganicCarbon = 0;
            }
            else if (double.IsInfinity(lbsPerAcre))
            {
                N = 0;
                P = 0;
                K = 0;
                S = 0;
                Cu = 0;
                B = 0;
                Zn = 0;
                Mn = 0;
                Fe = 0;
                Mg = 0;
                Ca = 0;
                CCE = 0;
                OrganicCarbon = 0;
            }
            else
            {
                N = Convert.ToInt32(Convert.ToDouble(npks_percent.N) * lbsPerAcre / 100.0);
                P = Convert.ToInt32(Convert.ToDouble(npks_percent.P) * lbsPerAcre / 100.0);
                K = Convert.ToInt32(Convert.ToDouble(npks_percent.K) * lbsPerAcre / 100.0);
                S = Convert.ToInt32(Convert.ToDouble(npks_percent.S) * lbsPerAcre / 100.0);
                Cu = npks_percent.Cu * lbsPerAcre / 100.0;
                B = npks_percent.B * lbsPerAcre / 100.0;
                Zn = npks_percent.Zn * lbsPerAcre / 100.0;
                Mn = npks_percent.Mn * lbsPerAcre / 100.0;
                Fe = npks_percent.Fe * lbsPerAcre / 100.0;
                Mg = npks_percent.Mg * lbsPerAcre / 100.0;
                Ca = npks_percent.Ca * lbsPerAcre / 100.0;
                CCE = npks_percent.CCE * lbsPerAcre / 100.0;
                OrganicCarbon = npks_percent.OrganicCarbon * lbsPerAcre / 100.0;
            }
        }

        public static NPKS_lbsPerAcre operator +(NPKS_lbsPerAcre npks1, NPKS_lbsPerAcre npks2)
        {
            return new NPKS_lbsPerAcre
            {
                N = npks1.N + npks2.N,
                P = npks1.P + npks2.P,
                K = npks1.K + npks2.K,
                S = npks1.S + npks2.S,
                Cu = npks1.Cu + npks2.Cu,
                B = npks1.B + npks2.B,
                Zn = npks1.Zn + npks2.Zn,
                Mn = npks1.Mn + npks2.Mn,
                Fe = npks1.Fe + npks2.Fe,
                Mg = npks1.Mg + npks2.Mg,
                Ca = npks1.Ca + npks2.Ca,
                CCE = npks1.CCE + npks2.CCE,
                OrganicCarbon = npks1.OrganicCarbon + npks2.OrganicCarbon
            };
        }

        /// <summary>
        /// Scaling rounds N to S to whole pounds, so 15 × 1.121 = 16.815 becomes 17.
        /// </summary>
        public static NPKS_lbsPerAcre operator *(NPKS_lbsPerAcre npks, double scale)
        {
            return new NPKS_lbsPerAcre
            {
                N = Convert.ToInt32(Convert.ToDouble(npks.N) * scale),
                P = Convert.ToInt32(Convert.ToDouble(npks.P) * scale),
                K = Convert.ToInt32(Convert.ToDouble(npks.K) * scale),
                S = Convert.ToInt32(Convert.ToDouble(npks.S) * scale),
                Cu = npks.Cu * scale,
                B = npks.B * scale,
                Zn = npks.Zn * scale,
                Mn = npks.Mn * scale,
                Fe = npks.Fe * scale,
                Mg = npks.Mg * scale,
                Ca = npks.Ca * scale,
                CCE = npks.CCE * scale,
                OrganicCarbon = npks.OrganicCarbon * scale
            };
        }
        //Note: No operator for dividing NPKS_lbsPerAcre values. 
        //It could result in fractional lbs/acre which is currently not supported.
        public SolverNutrients ToSolverNutrients()
        {
            // Copies N to S and the micro fields into SolverNutrients; CCE and OrganicCarbon are
            // not carried over.
            return new SolverNutrients
            {
                N = N,
                P = P,
                K = K,
                S = S,
                Ca = Ca,
                Mg = Mg,
                Zn = Zn,
                Cu = Cu,
                B = B,
                Mn = Mn,
                Fe = Fe
            };
        }
    }
}
