/*
 * Keeps a fixed table of Green-Ampt infiltration parameters for twelve soil textures and finds one
 * by texture name. GetGreenAmphParameter is an extension on SoilTexture. On its first call it
 * builds the table with LoadGreenAmphParameters and caches it in a static list; later calls reuse
 * that list. It returns the entry whose SoilType equals the texture's SoilType, or null when none
 * does. Each row is a GreenAmphParameter whose constructor copies its twelve arguments straight
 * into public fields.
 */
using System.Reflection.Emit;

namespace CropRecordsPCL.WaterModel
{
	/// <summary>
	/// Container for the Green-Ampt infiltration parameters of a soil type.
	/// </summary>
	public class GreenAmphParameter
	{
		/// <summary>
		/// Lookup key, compared exactly and case-sensitively, so "sand" does not find "Sand". The
		/// NaN and int.MinValue defaults mean not set, and the constructor overwrites every field.
		/// </summary>
		public string SoilType = string.Empty;
		/// <summary>
		/// Fractions of volume, such as 0.437 and 0.417 for Sand.
		/// </summary>
		public double Porosity = double.NaN;
		public double EffectivePorosity = double.NaN;
		/// <summary>
		/// The mm and cm forms are stored separately and never derived from each other. In the
		/// table the cm value is the mm value divided by 10, e.g. 49.5 → 4.95.
		/// </summary>
		public double SuctionHead__mm = double.NaN;
		public double SuctionHead__cm = double.NaN;
		/// <summary>
		/// Also stored in two units with the same factor of 10, e.g. 117.8 mm/h and 11.78 cm/h for
		/// Sand.
		/// </summary>
		public double HydraulicConductivity__mm_per_hr = double.NaN;
		public double HydraulicConductivity__cm_per_hr = double.NaN;
		public double InitialEffectiveSaturationFromWaterBalance__percentage = double.NaN;
		public double IncreaseInSoilMoistureDuringInfiltration__percentage = double.NaN;
		public double CalculatedInfiltrationRateT0__mm_per_hr = double.NaN;
		public double InfiltrationRateAdjustedT1__mm_per_hr = double.NaN;
		public int SampleSize_count = int.MinValue;

		public GreenAmphParameter(
				string soilType,
				double porosity,
				double effectivePorosity,
				double suctionHead__mm,
				double suctionHead__cm,
				double hydraulicConductivity__mm_per_hr,
				double hydraulicConductivity__cm_per_hr,
				double initialEffectiveSaturationFromWaterBalance__percentage,
				double increaseInSoilMoistureDuringInfiltration__percentage,
				double calculatedInfiltrationRateT0__mm_per_hr,
				double infiltrationRateAdjustedT1__mm_per_hr,
				int sampleSize_count)
		{
			SoilType = soilType;
			Porosity = porosity;
			EffectivePorosity = effectivePorosity;
			SuctionHead__mm = suctionHead__mm;
			SuctionHead__cm = suctionHead__cm;
			HydraulicConductivity__mm_per_hr = hydraulicConductivity__mm_per_hr;
			HydraulicConductivity__cm_per_hr = hydraulicConductivity__cm_per_hr;
			InitialEffectiveSaturationFromWaterBalance__percentage = initialEffectiveSaturationFromWaterBalance__percentage;
			IncreaseInSoilMoistureDuringInfiltration__percentage = increaseInSoilMoistureDuringInfiltration__percentage;
			CalculatedInfiltrationRateT0__mm_per_hr = calculatedInfiltrationRateT0__mm_per_hr;
			InfiltrationRateAdjustedT1__mm_per_hr = infiltrationRateAdjustedT1__mm_per_hr;
			SampleSize_count = sampleSize_count;
		}
	}

	public static class GreenAmphParametersLoader
	{
		/// <summary>
		/// Null until the first lookup fills it, then reused for all later calls.
		/// </summary>
		private static List<GreenAmphParameter>? _greenAmphParameters;

		/// <summary>
		/// Gets a reference to a loaded table containing the values for 
		/// Green-Ampt infiltration model.
		///
		/// If the values have not been initialized, this will initialize the values first.
		/// </summary>
		/// <param name="soilTexture"></param>
		/// <returns></returns>
		public static GreenAmphParameter GetGreenAmphParameter(this SoilTexture soilTexture)
		{
			if (_greenAmphParameters == null)
			{
				_greenAmphParameters = LoadGreenAmphParameters();
			}

			// Find returns the first match in the order the rows were added, or null if no
			// SoilType matches.
			return _greenAmphParameters.Find(x => x.SoilType == soilTexture.SoilType);
		}

		private static List<GreenAmphParameter> LoadGreenAmphParameters()
		{
			var greenAmphParameters = new List<GreenAmphParameter>();

			// Arguments after the name: porosity, effective porosity, suction head in mm and cm,
			// conductivity in mm/h and cm/h, initial saturation, moisture increase, T0 and T1
			// infiltration rates, and the integer count.
			var sand = new GreenAmphParameter(
				"Sand",
				0.437, 0.417, 49.5, 4.95,
				117.8, 11.78,
				0.346, 0.272718, 178.003562436728, 128.289644319873,
				762);

			var loamySand = new GreenAmphParameter(
				"Loamy Sand",
				0.437, 0.401, 61.3, 6.13,
				29.9, 2.99,
				0.312, 0.275888, 71.5491301129126, 33.2354993080762,
				338);

			var sandyLoam = new GreenAmphParameter(
				"Sandy Loam",
				0.453, 0.412, 110.1, 11.01,
				10.9, 1.09,
				0.246, 0.310648, 50.6603081227027, 21.5493139817528,
				666);

			var loam = new GreenAmphParameter(
				"Loam",
				0.463, 0.434, 88.9, 8.89,
				3.4, 0.34,
				0.193, 0.350238, 25.3143056048395, 9.66392385463725,
				383);

			var siltyLoam = new GreenAmphParameter(
				"Silty Loam",
				0.501, 0.486, 166.8, 16.68,
				6.5, 0.65,
				0.171, 0.402894, 51.1410571339435, 19.3323129550148,
				206);

			var silt = new GreenAmphParameter(
				"Silt",
				0.398, 0.33, 218.5, 21.85,
				1.5, 0.15,
				0.143, 0.28281, 22.5366017792544, 7.83423499292748,
				98);

			var sandyClayLoam = new GreenAmphParameter(
				"Sandy Clay Loam",
				0.398, 0.33, 218.5, 21.85,
				1.5, 0.15,
				0.143, 0.28281, 22.5366017792544, 7.83423499292748,
				98);

			var clayLoam = new GreenAmphParameter(
				"Clay Loam",
				0.464, 0.309, 208.8, 20.88,
				1.0, 0.1,
				0.146, 0.263886, 17.2697324279946, 5.93079464358336,
				366);

			var siltyClayLoam = new GreenAmphParameter(
				"Silty Clay Loam",
				0.471, 0.432, 273, 27.3,
				1, 0.1,
				0.105, 0.38664, 23.6433821284371, 7.94259393756141,
				689);

			var siltyClay = new GreenAmphParameter(
				"Silty Clay",
				0.479, 0.423, 292, 29.2,
				0.5, 0.05,
				0.092, 0.384084, 17.079154039108, 5.63230670074749,
				127);

			var clay = new GreenAmphParameter(
				"Clay",
				0.475, 0.385, 316.3, 31.63,
				0.3, 0.03,
				0.079, 0.354585, 13.1710406901661, 4.30342469570705,
				291);

			var sandyClay = new GreenAmphParameter(
				"Sandy Clay",
				0.43, 0.321, 239, 23.9,
				0.6, 0.06,
				0.091, 0.291789, 14.8662476944755, 4.98038508021825,
				45);

			// The names are unique, so adding order does not change which row a lookup returns.
			greenAmphParameters.Add(sand);
			greenAmphParameters.Add(loamySand);
			greenAmphParameters.Add(sandyLoam);
			greenAmphParameters.Add(loam);
			greenAmphParameters.Add(siltyLoam);
			greenAmphParameters.Add(silt);
			greenAmphParameters.Add(sandyClayLoam);
			greenAmphParameters.Add(clayLoam);
			greenAmphParameters.Add(siltyClayLoam);
			greenAmphParameters.Add(siltyClay);
			greenAmphParameters.Add(clay);
			greenAmphParameters.Add(sandyClay);

			return greenAmphParameters;
		}

	}

}
