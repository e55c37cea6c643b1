/*
 * Turns a blend fertilizer's nutrient contents into a NutrientQuantitySet whose unit comes from
 * the blend's DefaultUnits. ConvertToNutrientQuantitySet runs the same helper once per nutrient,
 * always adding to one shared set. The helper scales each nonzero content by its availability
 * percentage before adding it.
 */
using CropRecordsPCL.Nutrients;

namespace CropRecordsPCL.Models.Fertilizer.BlendFertilizer;

public static class IBlendFertilizerToNutrientQuantitySetConverter
{
	public static NutrientQuantitySet ConvertToNutrientQuantitySet(this IBlendFertilizer blendFertilizer)
	{
		// The 'as' cast passes null when the parsed unit is not a WeightUnit.
		NutrientQuantitySet returnValue =
			new(QuantityUnitFactory.FromString(blendFertilizer.DefaultUnits) as WeightUnit);
		// Each call adds at most one entry, so a nutrient with zero content leaves no entry in the
		// set.
		AddSingleNutrient(new Nutrient_N(), blendFertilizer.N_PercentAvailable, blendFertilizer.N, returnValue);
		AddSingleNutrient(new Nutrient_P(), blendFertilizer.P_PercentAvailable, blendFertilizer.P, returnValue);
		AddSingleNutrient(new Nutrient_K(), blendFertilizer.K_PercentAvailable, blendFertilizer.K, returnValue);
		AddSingleNutrient(new Nutrient_S(), blendFertilizer.S_PercentAvailable, blendFertilizer.S, returnValue);
		AddSingleNutrient(new Nutrient_Cu(), blendFertilizer.Cu_PercentAvailable, blendFertilizer.Cu, returnValue);
		AddSingleNutrient(new Nutrient_B(), blendFertilizer.B_PercentAvailable, blendFertilizer.B, returnValue);
		AddSingleNutrient(new Nutrient_Zn(), blendFertilizer.Zn_PercentAvailable, blendFertilizer.Zn, returnValue);
		AddSingleNutrient(new Nutrient_Mn(), blendFertilizer.Mn_PercentAvailable, blendFertilizer.Mn, returnValue);
		AddSingleNutrient(new Nutrient_Fe(), blendFertilizer.Fe_PercentAvailable, blendFertilizer.Fe, returnValue);
		AddSingleNutrient(new Nutrient_Mg(), blendFertilizer.Mg_PercentAvailable, blendFertilizer.Mg, returnValue);
		AddSingleNutrient(new Nutrient_Ca(), blendFertilizer.Ca_PercentAvailable, blendFertilizer.Ca, returnValue);
		AddSingleNutrient(new Nutrient_CCE(), blendFertilizer.CCE_PercentAvailable, blendFertilizer.CCE, returnValue);
		// Organic carbon goes in as Nutrient_SOC and uses its own availability field.
		AddSingleNutrient(new Nutrient_SOC(), blendFertilizer.OrganicCarbon_PercentAvailable,
			blendFertilizer.OrganicCarbon, returnValue);
		return returnValue;
	}

	private static void AddSingleNutrient(Nutrient nutrient, double percentAvailable, double nutrientValue,
		NutrientQuantitySet
			nutrientQuantitySet)
	{
		// Zero content is skipped, but a nonzero content with 0 percent available still adds an
		// entry of 0.
		if (nutrientValue != 0)
		{
			// Turns the percentage into a fraction of the content: 40 percent of 25 gives 0.4 * 25
			// = 10.
			double partAvailable = percentAvailable / 100 * nutrientValue;
			nutrientQuantitySet.AddNutrientQuantity(new NutrientQuantity(nutrient, new UnknownWeightUnit(),
				partAvailable));
		}
	}
}
