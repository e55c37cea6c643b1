/*
 * Builds a nutrient set with an unknown weight unit from every field of an NPKS percent record.
 * Each value is added to the matching seeded entry, with organic carbon going to SOC. Unlike the
 * NutrientQuantitySet constructor that takes percent values, this adds all thirteen fields without
 * skipping zeros.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Nutrients
{
    public static class NutrientQuantitySetFromNPKS_Percent
    {
        public static NutrientQuantitySet ToNutrientQuantitySet(this NPKS_Percent npks)
        {
            // The local variable shares its type's name; every quantity below uses this one
            // instance as its unit.
            var UnknownWeightUnit = new UnknownWeightUnit();

            // Seeding comes first so that each call below finds an entry to add to; without it
            // every value would be dropped.
            NutrientQuantitySet nutrients = new NutrientQuantitySet(UnknownWeightUnit);

            // Each call adds to the seeded entry with the same name, so the set still holds
            // exactly thirteen entries afterwards.
            nutrients.AddNutrientQuantity(new NutrientQuantity(new Nutrient_N(), UnknownWeightUnit, npks.N));
            nutrients.AddNutrientQuantity(new NutrientQuantity(new Nutrient_P(), UnknownWeightUnit, npks.P));
            nutrients.AddNutrientQuantity(new NutrientQuantity(new Nutrient_K(), UnknownWeightUnit, npks.K));
            nutrients.AddNutrientQuantity(new NutrientQuantity(new Nutrient_S(), UnknownWeightUnit, npks.S));
            nutrients.AddNutrientQuantity(new NutrientQuantity(new Nutrient_Cu(), UnknownWeightUnit, npks.Cu));
            nutrients.AddNutrientQuantity(new NutrientQuantity(new Nutrient_B(), UnknownWeightUnit, npks.B));
            nutrients.AddNutrientQuantity(new NutrientQuantity(new Nutrient_Zn(), UnknownWeightUnit, npks.Zn));
            nutrients.AddNutrientQuantity(new NutrientQuantity(new Nutrient_Mn(), UnknownWeightUnit, npks.Mn));
            nutrients.AddNutrientQuantity(new NutrientQuantity(new Nutrient_Fe(), UnknownWeightUnit, npks.Fe));
            nutrients.AddNutrientQuantity(new NutrientQuantity(new Nutrient_Mg(), UnknownWeightUnit, npks.Mg));
            nutrients.AddNutrientQuantity(new NutrientQuantity(new Nutrient_Ca(), UnknownWeightUnit, npks.Ca));
            nutrients.AddNutrientQuantity(new NutrientQuantity(new Nutrient_CCE(), UnknownWeightUnit, npks.CCE));
            nutrients.AddNutrientQuantity(new NutrientQuantity(new Nutrient_SOC(), UnknownWeightUnit, npks.OrganicCarbon));

            return nutrients;
        }
    }
}
