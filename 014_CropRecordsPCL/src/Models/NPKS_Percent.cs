/*
 * Holds a fertilizer's nutrient analysis as percentages: whole-number N, P, K and S, plus
 * fractional secondary and micro nutrients, CCE and organic carbon, all set only at
 * initialisation. ToString renders the N-P-K-S grade and appends the non-zero extra nutrients,
 * ordered by percent through MicroNutrient. The operators build new instances by adding or scaling
 * the fields.
 */
using System;

namespace CropRecordsPCL.Models
{

    public class NPKS_Percent
    {
        /// <summary>
        /// N to S are whole percents, so scaling with * rounds them, while the other fields keep
        /// their fractions.
        /// </summary>
        public int N { get; init; }
        public int P { get; init; }
        public int K { get; init; }
        public int S { get; init; }
        public double Cu { get; init; }
        public double B { get; init; }
        public double Zn { get; init; }
        public double Mn { get; init; }
        public double Fe { get; init; }
        public double Mg { get; init; }
        public double Ca { get; init; }
        public double CCE { get; init; }
        public double OrganicCarbon { get; init; }


        /// <summary>
        /// Example: N=11, P=52, B=2 and Zn=1 gives "11-52-0-0 + 2B, 1Zn". When N to S are all zero
        /// the long names are used instead, as in "2 Boron, 1 Zn". When the extra fields sum to
        /// zero, only the grade is returned.
        /// </summary>
        public override string ToString()
        {
            string shortNutrientsString = $"{N}-{P}-{K}-{S}";
            if (Cu + B + Zn + Mn + Fe + Mg + Ca + CCE + OrganicCarbon == 0)
            {
                return shortNutrientsString;
            }

            System.Collections.Generic.List<MicroNutrient> microNutrients = new System.Collections.Generic.List<MicroNutrient>();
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
                microNutrients.Add(MicroNutrient.GetMicroNutrient(     Mg, "Mg", "Mg"));
            }
            if (Ca != 0)
            {
                microNutrients.Add(MicroNutrient.GetMicroNutrient(     Ca, "Ca", "Ca"));
            }
            if (CCE != 0)
            {
                // CCE and OrganicCarbon are rounded to whole numbers before display with
                // Math.Round, which takes midpoints to even; the micro nutrients above keep their
                // fractions.
                microNutrients.Add(MicroNutrient.GetMicroNutrient(Math.Round(CCE), "CCE", "CCE"));
            }
            if (OrganicCarbon != 0)
            {
                microNutrients.Add(MicroNutrient.GetMicroNutrient(Math.Round(OrganicCarbon), "SOC", "OrganicCarbon"));
            }

            // Sorts by descending percent through MicroNutrient's comparer. List.Sort is not
            // stable, so equal percents may appear in any order.
            microNutrients.Sort();

            string shortMicroNutrientsString = "";
            string longMicroNutrientsString = "";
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
        /// Adds field by field into a new instance, leaving both operands unchanged; a null operand
        /// throws.
        /// </summary>
        public static NPKS_Percent operator +(NPKS_Percent npks1, NPKS_Percent npks2)
        {
            return new NPKS_Percent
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
        /// Scales every field. Convert.ToInt32 rounds N to S to the nearest whole number with
        /// halves going to even, so N=11 × 1.5 = 16.5 becomes 16. Results outside the int range
        /// throw OverflowException.
        /// </summary>
        public static NPKS_Percent operator *(NPKS_Percent npks, double scale)
        {
            return new NPKS_Percent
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

        public NPKS_Percent()
        { }
    }
}
