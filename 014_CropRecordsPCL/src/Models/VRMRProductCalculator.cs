using CropRecordsPCL.Helper;
using CropRecordsPCL.Nutrients;
using CropRecordsPCL.ZoneModel;

namespace CropRecordsPCL.Models
{
	/// <summary>
	/// Service for calculating Variable Rate Product related information
	/// </summary>
	[SRDISingleton]
	public class VRMRProductCalculator
	{
		#region Private Fields

		private IFertilizerRepository _fertilizerRepository;
		private IBlendRepository _blendRepository;

		#endregion Private Fields

		public VRMRProductCalculator(IFertilizerRepository fertilizerRepository, IBlendRepository blendRepository)
		{
			_fertilizerRepository = fertilizerRepository;
			_blendRepository = blendRepository;
		}

		/// <summary>
		/// Gets the product name and unit information for a Variable Rate Map Report product
		/// </summary>
		/// <param name="vrmrProduct">Variable Rate Map Report product row</param>
		/// <param name="isMetric">Flag for whether to return product units in Metric/SI (true) or US-customary (false) units.</param>
		/// <returns>Returns a tuple with the Product Name and Unit for the product</returns>
		public (string ProductName, string ProductUnit) GetProductInformation(VRMRProduct vrmrProduct, bool isMetric)
		{
			// Get the product information from the operation, if possible
			var opProductInfo = GetOperationProductInformation(vrmrProduct, isMetric);
			var productName = opProductInfo.opProductName;
			var productUnit = opProductInfo.opProductUnit;

			// Use what's been saved for the product name or unit if it wasn't retrieved from the tank operation (probably an older record)
			if (string.IsNullOrWhiteSpace(productName))
			{
				productName = vrmrProduct.ProductName;
			}
			if (string.IsNullOrWhiteSpace(productUnit))
			{
				productUnit = vrmrProduct.ProductUnit;
			}

			// Indicate there was an issue with the name or unit if both of the above methods failed
			if (string.IsNullOrWhiteSpace(productName))
			{
				productName = "Unknown (";
				if (vrmrProduct.FertilizerID != System.Guid.Empty)
				{
					productName += vrmrProduct.FertilizerID.ToString() + ")";
				}
				else
				{
					// With neither ID set, the marker shows the empty BlendID.
					productName += vrmrProduct.BlendID.ToString() + ")";
				}
			}
			if (string.IsNullOrWhiteSpace(productUnit))
			{
				productUnit = "Unknown (";
				if (vrmrProduct.FertilizerID != System.Guid.Empty)
				{
					productUnit += vrmrProduct.FertilizerID.ToString() + ")";
				}
				else
				{
					productUnit += vrmrProduct.BlendID.ToString() + ")";
				}
			}
			return (ProductName: productName, ProductUnit: productUnit);
		}

		/// <summary>
		/// Gets product name and units from formal product information based on the <c>FertilizerID</c> or <c>BlendID</c>
		/// </summary>
		/// <param name="vrmrProduct">Variable Rate Map Report product row</param>
		/// <param name="isMetric">Flag for whether to return product units in Metric/SI (true) or US-customary (false) units.</param>
		/// <returns>Returns a tuple with the Product Name and Unit for the product</returns>
		private (string opProductName, string opProductUnit) GetOperationProductInformation(VRMRProduct vrmrProduct, bool isMetric)
		{
			string opProductName = string.Empty;
			string opProductUnit = string.Empty;

			// A blend ID is checked second, so when both IDs are set the blend's name and unit
			// win. A missing repository entry throws here because it is not null-checked.
			if (vrmrProduct.FertilizerID != System.Guid.Empty)
			{
				var fertilizer = _fertilizerRepository.GetByID(vrmrProduct.FertilizerID);
				opProductName = fertilizer.FertilizerName;
				opProductUnit = isMetric ? fertilizer.DefaultUnitsMetric : fertilizer.DefaultUnits;
			}
			if (vrmrProduct.BlendID != System.Guid.Empty)
			{
				var blend = _blendRepository.GetByID(vrmrProduct.BlendID);
				opProductName = blend.Description;
				// Blends have no metric unit here, so isMetric does not affect the unit for a
				// blend.
				opProductUnit = blend.DefaultUnits;
			}
			return (opProductName, opProductUnit);
		}

		/// <summary>
		/// Gets a NPKS_lbsPerAcre object for the product and zone number.
		/// </summary>
		/// <param name="product">A <seealso cref="VRMRProduct"/>.</param>
		/// <param name="zoneNum">The zone number for which the rate values are to be calculated. Starts at 1.</param>
		/// <param name="isMetric">
		/// <c>true</c> for Metric or SI units, <c>false</c> for US-Customary units
		/// </param>
		/// <param name="fertilizerLazyLoader">An optional Fertilizer lazy loader <see cref="IFertilizer_LazyLoader"/></param>
		/// <param name="blendLazyLoader">An optional Blend lazy loader <see cref="IBlend_LazyLoader"/></param>
		public NPKS_lbsPerAcre GetNPKS_LbsPerAcre(VRMRProduct product, int zoneNum, bool isMetric, IFertilizer_LazyLoader fertilizerLazyLoader = null, IBlend_LazyLoader blendLazyLoader = null)
		{
			// zoneNum starts at 1. A value of 0 or more than the array length throws.
			var zoneRate = product.ZoneRates[zoneNum - 1];

			return GetNPKS_LbsPerAcre_AtRate(
						product,
						zoneRate,
						isMetric,
						fertilizerLazyLoader,
						blendLazyLoader
			);
		}

		/// <summary>
		/// Gets a NPKS_lbsPerAcre object for the product at specified rate.
		/// </summary>
		/// <param name="product">A <seealso cref="VRMRProduct"/>.</param>
		/// <param name="zoneRate">
		/// The rate for calculation. This is not necessarily the zone rate for the product as it may be an averaged rate.
		/// </param>
		/// <param name="isMetric">
		/// <c>true</c> for Metric or SI units, <c>false</c> for US-Customary units
		/// </param>
		/// <param name="fertilizerLazyLoader">An optional Fertilizer lazy loader <see cref="IFertilizer_LazyLoader"/></param>
		/// <param name="blendLazyLoader">An optional Blend lazy loader <see cref="IBlend_LazyLoader"/></param>
		public NPKS_lbsPerAcre GetNPKS_LbsPerAcre_AtRate(VRMRProduct product, double zoneRate, bool isMetric, IFertilizer_LazyLoader fertilizerLazyLoader = null, IBlend_LazyLoader blendLazyLoader = null)
		{
			// A fertilizer ID takes priority over a blend ID. With neither set, the result is an
			// empty NPKS.
			if (product.FertilizerID != System.Guid.Empty)
			{
				IFertilizer fertilizer;
				if (fertilizerLazyLoader != null)
				{
					fertilizer = fertilizerLazyLoader.GetByID(product.FertilizerID);
				}
				else
				{
					fertilizer = _fertilizerRepository.GetByID(product.FertilizerID);
				}

				return IFertilizer_Manager.NPKS_lbsPerAcre_AtRate(fertilizer, zoneRate, isMetric);
			}
			else if (product.BlendID != System.Guid.Empty)
			{
				IBlend blend;
				if (blendLazyLoader != null)
				{
					blend = blendLazyLoader.GetByID(product.BlendID);
				}
				else
				{
					blend = _blendRepository.GetByID(product.BlendID);
				}

				// Blend rates pass a unit string, while fertilizers pass the metric flag.
				return IBlend_NPKS_Manager.NPKS_lbsPerAcre_AtRate(blend, zoneRate, isMetric ? "kg/ha" : "lbs/ac", fertilizerLazyLoader);
			}

			return new NPKS_lbsPerAcre();
		}

		/// <summary>
		/// Gets a Nutrient Quantity Set for the product at specified rate.
		/// </summary>
		/// <param name="product">A <seealso cref="VRMRProduct"/>.</param>
		/// <param name="zoneNum">The zone number for which the rate values are to be calculated. Starts at 1.</param>
		/// <param name="isMetric">
		/// <c>true</c> for Metric or SI units, <c>false</c> for US-Customary units
		/// </param>
		public NutrientQuantitySet GetNutrientQuantitySet_AtRate(VRMRProduct product, int zoneNum, bool isMetric, IFertilizer_LazyLoader fertilizerLazyLoader = null, IBlend_LazyLoader blendLazyLoader = null)
		{
			// zoneNum starts at 1, the same as in GetNPKS_LbsPerAcre.
			var zoneRate = product.ZoneRates[zoneNum - 1];

			NPKS_Percent npks;

			var nutrientSetRate = zoneRate;

			if (product.FertilizerID != System.Guid.Empty)
			{
				IFertilizer fertilizer;
				if (fertilizerLazyLoader != null)
				{
					fertilizer = fertilizerLazyLoader.GetByID(product.FertilizerID);
				}
				else
				{
					fertilizer = _fertilizerRepository.GetByID(product.FertilizerID);
				}

				npks = fertilizer.ToNpks();

				// Convert rate units to lbs/ac since that is what's used for nutrient totals
				var zoneRateUnits = isMetric ? fertilizer.DefaultUnitsMetric : fertilizer.DefaultUnits;
				nutrientSetRate = ConvertToLbsPerAcre(zoneRate, zoneRateUnits, isMetric, fertilizer);
			}
			else if (product.BlendID != System.Guid.Empty)
			{
				IBlend blend;
				if (blendLazyLoader != null)
				{
					blend = blendLazyLoader.GetByID(product.BlendID);
				}
				else
				{
					blend = _blendRepository.GetByID(product.BlendID);
				}

				// The blend nutrient percentages are read before the rate conversion because the
				// "Actual N" case needs the nitrogen percent.
				var totalNutrientSet = blend.NPKS_Total_PercentDouble(new UnknownWeightUnit(), fertilizerLazyLoader);

				// Convert rate units to lbs/ac since that is what's used for nutrient totals
				var zoneRateUnits = blend.DefaultUnits;
				nutrientSetRate = ConvertToLbsPerAcreForBlend(zoneRate, zoneRateUnits, isMetric, blend, totalNutrientSet);

				// Percent times rate / 100 gives the nutrient amount. Example: 20% at 200 lbs/ac
				// gives 40 lbs/ac.
				totalNutrientSet.MultiplyBy(0.01 * nutrientSetRate);

				return totalNutrientSet;
			}
			else
			{
				return new NutrientQuantitySet(new UnknownWeightUnit());
			}

			// Only the fertilizer branch reaches this point, since the others return early.
			var retVal = NutrientQuantitySetFromNPKS_Percent.ToNutrientQuantitySet(npks);
			retVal.MultiplyBy(0.01 * nutrientSetRate);

			return retVal;
		}

		/// <summary>
		/// Convert a fertilizer product rate to lbs/ac
		/// </summary>
		private double ConvertToLbsPerAcre(double rate, string units, bool isMetric, IFertilizer fertilizer)
		{
			// Units not listed leave the rate unchanged.
			var retVal = rate;
			if (isMetric)
			{
				switch (units)
				{
					case "lbs/ac":
						// 1 lbs/ac equals 1.12085 kg/ha, so in metric mode the result is in kg/ha
						// despite the method name.
						retVal = rate * 1.12085;
						break;
					case "kg/ha":
						retVal = rate;
						break;
					case "lbs/ac Actual N":
						var npks = fertilizer.ToNpks();
						// A zero N percent makes this infinite or NaN, because there is no zero
						// check unlike the blend version. Example: 46 lbs N at 46% N gives 100 lbs
						// of product.
						retVal = 100 * rate / System.Convert.ToDouble(npks.N);   // 100 lbs of N divided by N % gives total lbs of fertilizer..
						break;
					case "gal/ac IMP":
						retVal = rate * fertilizer.LbsPerImperialGallon() * 1.12085;
						break;
					case "gal/ac US":
						retVal = rate * fertilizer.LbsPerImperialGallon() * 0.832674 * 1.12085;    // ac -> US gal
						break;
					case "L/ha":
						// Litres are turned into imperial gallons (4.54609 L), then pounds, then
						// kilograms (0.453592).
						retVal = rate / UnitConversion.L_PER_IMP_GAL * fertilizer.LbsPerImperialGallon() * UnitConversion.KilogramsPerPound;   // ha -> imp gal -> lbs
						break;
					case "L/ac":
						retVal = rate * (fertilizer.LbsPerImperialGallon() / UnitConversion.L_PER_IMP_GAL) * 1.12085;  // ac -> imp gal -> lbs
						break;
					case "t/ha":
						retVal = rate * 1000.0;     // metric tonne
						break;
				}
			}
			else
			{
				switch (units)
				{
					case "lbs/ac":
						retVal = rate;
						break;
					case "kg/ha":
						// 1 kg/ha equals 0.892179 lbs/ac. Example: 100 kg/ha gives about 89.2
						// lbs/ac.
						retVal = rate * 0.892179;
						break;
					case "lbs/ac Actual N":
						var npks = fertilizer.ToNpks();
						retVal = 100 * rate / System.Convert.ToDouble(npks.N);   // 100 lbs of N divided by N % gives total lbs of fertilizer..
						break;
					case "gal/ac IMP":
						retVal = rate * fertilizer.LbsPerImperialGallon();
						break;
					case "gal/ac US":
						retVal = rate * fertilizer.LbsPerImperialGallon() * 0.832674;    // ac -> US gal
						break;
					case "L/ha":
						// 2.47105 acres make a hectare, so the per-hectare amount is divided down
						// to per-acre.
						retVal = rate * (fertilizer.LbsPerImperialGallon() / UnitConversion.L_PER_IMP_GAL) / UnitConversion.AC_PER_HA;  // ha -> imp gal -> lbs
						break;
					case "L/ac":
						retVal = rate * (fertilizer.LbsPerImperialGallon() / UnitConversion.L_PER_IMP_GAL);  // ac -> imp gal -> lbs
						break;
					case "t/ha":
						// 1000 kg per tonne times 0.892179 gives lbs/ac for each t/ha.
						retVal = rate * 892.179;     // metric tonne
						break;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Convert a blend product rate to lbs/ac
		/// </summary>
		private double ConvertToLbsPerAcreForBlend(double rate, string units, bool isMetric, IBlend blend, NutrientQuantitySet blendNutrientSet)
		{
			// This mirrors ConvertToLbsPerAcre but uses the blend's density and the blend's
			// nitrogen percent.
			var retVal = rate;
			if (isMetric)
			{
				switch (units)
				{
					case "lbs/ac":
						retVal = rate * 1.12085;
						break;
					case "kg/ha":
						retVal = rate;
						break;
					case "lbs/ac Actual N":
						var nitrogenPercent = blendNutrientSet.GetNutrientQuantity(new Nutrient_N()).Quantity.Value;
						// A zero nitrogen percent leaves the rate unchanged instead of dividing by
						// zero.
						if (nitrogenPercent == 0)           // Zero values can occur for prod. goal blends
						{
							break;
						}
						retVal = 100 * rate / nitrogenPercent;   // 100 lbs of N divided by N % gives total lbs of fertilizer..
						break;
					case "gal/ac IMP":
						retVal = rate * blend.LbsPerImperialGallon() * 1.12085;
						break;
					case "gal/ac US":
						retVal = rate * blend.LbsPerImperialGallon() * 0.832674 * 1.12085;    // ac -> US gal
						break;
					case "L/ha":
						retVal = rate / UnitConversion.L_PER_IMP_GAL * blend.LbsPerImperialGallon() * UnitConversion.KilogramsPerPound;   // ha -> imp gal -> lbs
						break;
					case "L/ac":
						retVal = rate * (blend.LbsPerImperialGallon() / UnitConversion.L_PER_IMP_GAL) * 1.12085;  // ac -> imp gal -> lbs
						break;
					case "t/ha": retVal = rate * 1000.0;     // metric tonne
						break;
				}
			}
			else
			{
				switch (units)
				{
					case "lbs/ac":
						retVal = rate;
						break;
					case "kg/ha":
						retVal = rate * 0.892179;
						break;
					case "lbs/ac Actual N":
						var nitrogenPercent = blendNutrientSet.GetNutrientQuantity(new Nutrient_N()).Quantity.Value;
						if (nitrogenPercent == 0)           // Zero values can occur for prod. goal blends
						{
							break;
						}
						retVal = 100 * rate / nitrogenPercent;   // 100 lbs of N divided by N % gives total lbs of fertilizer..
						break;
					case "gal/ac IMP":
						retVal = rate * blend.LbsPerImperialGallon();
						break;
					case "gal/ac US":
						retVal = rate * blend.LbsPerImperialGallon() * 0.832674;    // ac -> US gal
						break;
					case "L/ha":
						retVal = rate * (blend.LbsPerImperialGallon() / UnitConversion.L_PER_IMP_GAL) / UnitConversion.AC_PER_HA;  // ha -> imp gal -> lbs
						break;
					case "L/ac":
						retVal = rate * (blend.LbsPerImperialGallon() / UnitConversion.L_PER_IMP_GAL);  // ac -> imp gal -> lbs
						break;
					case "t/ha":
						retVal = rate * 892.179;     // metric tonne
						break;
				}
			}

			return retVal;
		}
	}
}
