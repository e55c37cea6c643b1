/*
 * Holds one weight unit and a list of nutrient quantities, seeded with thirteen entries: N, P, K,
 * S, Ca, Mg, Zn, Cu, Mn, B, Fe, CCE and SOC. Every public constructor first seeds that list and
 * then adds values taken from an NPKS string, solver percentages, NPKS percentages or NPKS pounds
 * per acre. AddNutrientQuantity matches entries by NutrientName and adds to the existing entry,
 * dropping anything without a match, so the list never grows after seeding. MultiplyBy and
 * AddNutrientQuantitySet change the entries in place, which lets sets be summed and scaled.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Nutrients
{
    public class NutrientQuantitySet
    {
        public WeightUnit WeightUnit { get; set; }
        /// <summary>
        /// Initialised before any constructor body runs, so AddDefaultNutrients can add to it
        /// straight away.
        /// </summary>
        public List<NutrientQuantity> NutrientQuantities { get; set; } = new List<NutrientQuantity>();


        public NutrientQuantitySet(WeightUnit weightUnit)
        {
            this.WeightUnit = weightUnit;
            AddDefaultNutrients(weightUnit);
        }

        /// <summary>
        /// Leaves WeightUnit unset and the list empty; a set built this way ignores every
        /// AddNutrientQuantity call because nothing can match.
        /// </summary>
        private NutrientQuantitySet() 
        {
        
        }

        /// <summary>
        /// Must only run once per instance, since calling it again would add a second copy of each
        /// nutrient. The order of these entries is the order that later loops and the micronutrient
        /// text follow.
        /// </summary>
        private void AddDefaultNutrients(WeightUnit weightUnit)
        {
            // Assigned here as well, so constructors that never set WeightUnit themselves still
            // end up with it.
            this.WeightUnit = weightUnit;

            NutrientQuantities.Add(new NutrientQuantity(new Nutrient_N(), weightUnit));
            NutrientQuantities.Add(new NutrientQuantity(new Nutrient_P(), weightUnit));
            NutrientQuantities.Add(new NutrientQuantity(new Nutrient_K(), weightUnit));
            NutrientQuantities.Add(new NutrientQuantity(new Nutrient_S(), weightUnit));
            NutrientQuantities.Add(new NutrientQuantity(new Nutrient_Ca(), weightUnit));
            NutrientQuantities.Add(new NutrientQuantity(new Nutrient_Mg(), weightUnit));
            NutrientQuantities.Add(new NutrientQuantity(new Nutrient_Zn(), weightUnit));
            NutrientQuantities.Add(new NutrientQuantity(new Nutrient_Cu(), weightUnit));
            NutrientQuantities.Add(new NutrientQuantity(new Nutrient_Mn(), weightUnit));
            NutrientQuantities.Add(new NutrientQuantity(new Nutrient_B(), weightUnit));
            NutrientQuantities.Add(new NutrientQuantity(new Nutrient_Fe(), weightUnit));
            NutrientQuantities.Add(new NutrientQuantity(new Nutrient_CCE(), weightUnit));
            NutrientQuantities.Add(new NutrientQuantity(new Nutrient_SOC(), weightUnit));
        }

        /// <summary>
        /// The parsed values are added on top of the seeded entries rather than replacing them.
        /// </summary>
        public NutrientQuantitySet(WeightUnit weightUnit, string npksString )
        {
            AddDefaultNutrients(weightUnit);

            List<NutrientQuantity> nutrientQuantities = GetNutrientQuantitiesFromString(weightUnit, npksString);

            foreach (var nutrientQuantity in nutrientQuantities)
            {
                AddNutrientQuantity(nutrientQuantity);
            }
        }

        public NutrientQuantitySet(Weight weight, SolverNutrients solverNutrients) 
        {
            // The cast gives null when the weight's unit is not a WeightUnit, and that null is
            // then used as the set's unit.
            WeightUnit weightUnit = weight.QuantityUnit as WeightUnit;
            AddDefaultNutrients(weightUnit);

            // Zero percentages are skipped. Each other value is weight times percent divided by
            // 100; for example, 200 lbs at 46% N gives 92. Only these eleven fields are read, so
            // CCE and SOC keep their seeded values.
            if (solverNutrients.N != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_N(), weightUnit, weight.Value * solverNutrients.N / 100));

            if (solverNutrients.P != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_P(), weightUnit, weight.Value * solverNutrients.P / 100));

            if (solverNutrients.K != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_K(), weightUnit, weight.Value * solverNutrients.K / 100));

            if (solverNutrients.S != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_S(), weightUnit, weight.Value * solverNutrients.S / 100));

            if (solverNutrients.Cu != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Cu(), weightUnit, weight.Value * solverNutrients.Cu / 100));

            if (solverNutrients.B != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_B(), weightUnit, weight.Value * solverNutrients.B / 100));

            if (solverNutrients.Zn != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Zn(), weightUnit, weight.Value * solverNutrients.Zn / 100));

            if (solverNutrients.Mn != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Mn(), weightUnit, weight.Value * solverNutrients.Mn / 100));

            if (solverNutrients.Fe != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Fe(), weightUnit, weight.Value * solverNutrients.Fe / 100));

            if (solverNutrients.Mg != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Mg(), weightUnit, weight.Value * solverNutrients.Mg / 100));

            if (solverNutrients.Ca != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Ca(), weightUnit, weight.Value * solverNutrients.Ca / 100));
        }


        /// <summary>
        /// The weight only supplies the unit here; each non-zero percent value is stored as it is,
        /// without being scaled by weight.Value.
        /// </summary>
        public NutrientQuantitySet(Weight weight, NPKS_Percent npksPercent)
        {
            WeightUnit weightUnit = weight.QuantityUnit as WeightUnit;
            AddDefaultNutrients(weightUnit);

            if (npksPercent.N != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_N(), weightUnit, npksPercent.N));

            if (npksPercent.P != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_P(), weightUnit, npksPercent.P));

            if (npksPercent.K != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_K(), weightUnit, npksPercent.K));

            if (npksPercent.S != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_S(), weightUnit, npksPercent.S));

            if (npksPercent.Cu != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Cu(), weightUnit, npksPercent.Cu));

            if (npksPercent.B != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_B(), weightUnit, npksPercent.B));

            if (npksPercent.Zn != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Zn(), weightUnit, npksPercent.Zn));

            if (npksPercent.Mn != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Mn(), weightUnit, npksPercent.Mn));

            if (npksPercent.Fe != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Fe(), weightUnit, npksPercent.Fe));

            if (npksPercent.Mg != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Mg(), weightUnit, npksPercent.Mg));

            if (npksPercent.Ca != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Ca(), weightUnit, npksPercent.Ca));

            if (npksPercent.CCE != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_CCE(), weightUnit, npksPercent.CCE));

            if (npksPercent.OrganicCarbon != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_SOC(), weightUnit, npksPercent.OrganicCarbon));
        }

        /// <summary>
        /// As with the percent constructor, weight.Value is not used; the non-zero per-acre values
        /// are stored directly in the weight's unit.
        /// </summary>
        public NutrientQuantitySet(Weight weight, NPKS_lbsPerAcre npksLbsPerAcre)
        {
            WeightUnit weightUnit = weight.QuantityUnit as WeightUnit;
            AddDefaultNutrients(weightUnit);

            if (npksLbsPerAcre.N != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_N(), weightUnit, npksLbsPerAcre.N));

            if (npksLbsPerAcre.P != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_P(), weightUnit, npksLbsPerAcre.P));

            if (npksLbsPerAcre.K != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_K(), weightUnit, npksLbsPerAcre.K));

            if (npksLbsPerAcre.S != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_S(), weightUnit, npksLbsPerAcre.S));

            if (npksLbsPerAcre.Cu != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Cu(), weightUnit, npksLbsPerAcre.Cu));

            if (npksLbsPerAcre.B != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_B(), weightUnit, npksLbsPerAcre.B));

            if (npksLbsPerAcre.Zn != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Zn(), weightUnit, npksLbsPerAcre.Zn));

            if (npksLbsPerAcre.Mn != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Mn(), weightUnit, npksLbsPerAcre.Mn));

            if (npksLbsPerAcre.Fe != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Fe(), weightUnit, npksLbsPerAcre.Fe));

            if (npksLbsPerAcre.Mg != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Mg(), weightUnit, npksLbsPerAcre.Mg));

            if (npksLbsPerAcre.Ca != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_Ca(), weightUnit, npksLbsPerAcre.Ca));

            if (npksLbsPerAcre.CCE != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_CCE(), weightUnit, npksLbsPerAcre.CCE));

            if (npksLbsPerAcre.OrganicCarbon != 0)
                AddNutrientQuantity(new NutrientQuantity(new Nutrient_SOC(), weightUnit, npksLbsPerAcre.OrganicCarbon));
        }

        /// <summary>
        /// Example: "11-52-0-10 + 2Zn, 1B" becomes "11-52-0-10 2Zn 1B" once "+ " and commas are
        /// removed. Splitting on spaces gives the grade "11-52-0-10" followed by the extra tokens
        /// "2Zn" and "1B".
        /// </summary>
        private List<NutrientQuantity> GetNutrientQuantitiesFromString(WeightUnit weightUnit, string NPKSString)
        {
            List<NutrientQuantity> nutrientQuantities = new List<NutrientQuantity>();

            var npks = NPKSString.Replace("+ ", "").Replace(",", "").Split(" ");

            var NPKSValues = npks[0].Split("-");

            // Double.Parse throws on any part that is not a number, so an empty string or a
            // dangling "-" fails here.
            double[] values =  stringArrayToDoubleArray(NPKSValues);

            // A grade with fewer than three numbers adds nothing; a grade with more than four adds
            // only N, P and K.
            if (values.Length >= 3)
            {
                nutrientQuantities.Add(new NutrientQuantity(new Nutrient_N(), weightUnit, values[0]));
                nutrientQuantities.Add(new NutrientQuantity(new Nutrient_P(), weightUnit, values[1]));
                nutrientQuantities.Add(new NutrientQuantity(new Nutrient_K(), weightUnit, values[2]));
            }

            if (values.Length == 4)
            {
                nutrientQuantities.Add(new NutrientQuantity(new Nutrient_S(), weightUnit, values[3]));
            }

            if (npks.Length > 1)
            {
                for (int i = 1; i < npks.Length; i++)
                {
                    // Every token after the grade is split into a number and a unit text, and the
                    // unit text is used to identify the nutrient.
                    var (number, unit) = NumberWithUnitHelper.SplitNumberAndUnit(npks[i].Trim());

                    nutrientQuantities.Add(new NutrientQuantity(unit, weightUnit, number));
                }
            }
            return nutrientQuantities;
        }

        private Nutrient GetNutrientFromNutrientAbbrev(string nutrientAbbrev)
        {
            return NutrientQuantities.Where(t => t.Nutrient.Abbrev == nutrientAbbrev).FirstOrDefault().Nutrient;
        }

        public NutrientQuantity GetNutrientQuantity(Nutrient nutrient)
        {
            // Matching is by full name, and the result is null when no entry has that name.
            return NutrientQuantities.Where(t => t.Nutrient.NutrientName == nutrient.NutrientName).FirstOrDefault();
        }

        private double[] stringArrayToDoubleArray(string[] stringArray)
        {
            // Parses with the current culture and throws on the first part that is not a number.
            return Array.ConvertAll(stringArray, Double.Parse);
        }

        /// <summary>
        /// Each entry of the other set is merged into the matching entry here; entries with no
        /// match are dropped.
        /// </summary>
        public void AddNutrientQuantitySet(NutrientQuantitySet nutrientQuantitySet)
        {
            foreach (var nutrientQuantity in nutrientQuantitySet.NutrientQuantities)
            {
                AddNutrientQuantity(nutrientQuantity);
            }
        }

        public void AddNutrientQuantity(NutrientQuantity nutrientQuantity)
        {
            // Quantities for nutrients that are not in the seeded list, such as chloride or pH,
            // find no match and are silently ignored.
            var find = this.NutrientQuantities.Where(t=>t.Nutrient.NutrientName == nutrientQuantity.Nutrient.NutrientName).FirstOrDefault();
            if (find == null) return;

            // The existing entry is changed in place; the argument itself is never stored in the
            // list.
            find.Add(nutrientQuantity);
        }

        public void MultiplyBy(double multiplier)
        {
            foreach(var nutrientQuantity in this.NutrientQuantities)
            {
                // Scales every entry in place, including those still holding their seeded values.
                nutrientQuantity.MultiplyBy(multiplier);
            }
        }
    }
}
