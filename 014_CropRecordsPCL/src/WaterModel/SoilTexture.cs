using CropRecordsPCL.Helper;
using System.Reflection.Emit;
using ValueOf;

namespace CropRecordsPCL.WaterModel
{
	/// <summary>
	/// Container for soil texture data
	/// </summary>
	public class SoilTexture
	{
		/// <summary>
		/// Gets or sets the Soil Type.
		/// </summary>
		public string SoilType { get; set; } = string.Empty;

		/// <summary>
		/// Gets or sets the Field Capacity value.
		/// </summary>
		public double FieldCapacityFromPenmanMonteith { get; set; } = double.NaN;

		/// <summary>
		/// Gets or sets the Permanent Wilting Point value.
		/// </summary>
		public double PermanentWiltingPointFromPenmanMonteithPWP { get; set; } = double.NaN;

		/// <summary>
		/// Gets or sets the Readily Evaporable Water value (in mm).
		/// </summary>
		public double REW { get; set; } = double.NaN;

		/// <summary>
		/// Gets or sets the Temporary Wilting Point value.
		/// </summary>
		public double TemporaryWiltingPointPWP { get; set; } = double.NaN;

		/// <summary>
		/// Bulk Density value from PWP calculations.
		/// </summary>
		public double BulkDensity__g_per_cm_per_cm_per_cm { get; set; } = double.NaN;

		/// <summary>
		/// The Saxton values are percentages of volume, for example 30 rather than 0.30.
		/// </summary>
		public double SaturationFromSaxton__PercentageOfVolume { get; set; } = double.NaN;
		public double FieldCapacityFromSaxton__PercentageOfVolume { get; set; } = double.NaN;
		public double WiltingPointFromSaxton__PercentageOfVolume { get; set; } = double.NaN;
		public double TemporaryWiltingPoint2FromSaxtonAsPAW { get; set; } = double.NaN;
		public double DepletionFactorNotSureAboutThisFromSaxton { get; set; } = double.NaN;
		public double BulkDensityFromSaxton__g_per_cm_per_cm_per_cm { get; set; } = double.NaN;
		public double HydraulicConductivityFromSaxton__mm_per_h { get; set; } = double.NaN;

		public double PorosityFromGreenAmp { get; set; } = double.NaN;
		public double EffectivePorosityFromGreenAmp { get; set; } = double.NaN;
		public double SuctionHeadFromGreenAmp_manat_per_mm { get; set; } = double.NaN;
		public double HydraulicConductivityFromGreenAmp__mm_per_h { get; set; } = double.NaN;
		public double InitialEffectiveSaturationFromWaterFromGreenAmp { get; set; } = double.NaN;
		public double IncreaseInSoilMoistureFromGreenAmp { get; set; } = double.NaN;
		/// <summary>
		/// Stored as a double even though it is a count.
		/// </summary>
		public double SampleSizeFromGreenAmp { get; set; } = double.NaN;



		/// <summary>
		/// Initializes a new instance of the <see cref="SoilTexture" /> class.
		/// </summary>
		/// <param name="soilType">The soil type.</param>
		/// <param name="fieldCapacity">The field capacity of the soil.</param>
		/// <param name="permanentWiltingPoint">The permanent wilting point of the soil.</param>
		/// <param name="rew">The readily evaporable water value of the soil.</param>
		/// <param name="temporaryWiltingPoint">The temporary wilting point of the soil.</param>
		/// <param name="bulkDensity_g_per_cm3">The Bulk Density value from the PWP Calculations.</param>
		public SoilTexture(
				string soilType,
				double fieldCapacity,
				double permanentWiltingPoint,
				double rew,
				double temporaryWiltingPoint,
				double bulkDensity_g_per_cm3,
				double saturationFromSaxton,
				double fieldCapacityFromSaxton,
				double wiltingPointFromSaxton,
				double temporaryWiltingPoint2FromSaxtonAsPAW,
				double depletionFactorNotSureAboutThis,
				double bulkDensityFromSaxton,
				double hydraulicConductivity__mm_per_h,
				double porosityFromGreenAmp,
				double effectivePorosity,
				double suctionHead__manat_per_mm,
				double hydraulicConductivityFromGreenAmp__mm_per_h,
				double initialEffectiveSaturationFromWater,
				double increaseInSoilMoisture,
				double sampleSize)
		{
			// Every argument after soilType is a positional double, so a swapped pair compiles
			// without error and silently mixes up quantities.
			SoilType = soilType;
			FieldCapacityFromPenmanMonteith = fieldCapacity;
			TemporaryWiltingPointPWP = temporaryWiltingPoint;
			PermanentWiltingPointFromPenmanMonteithPWP = permanentWiltingPoint;
			REW = rew;
			BulkDensity__g_per_cm_per_cm_per_cm = bulkDensity_g_per_cm3;
			SaturationFromSaxton__PercentageOfVolume = saturationFromSaxton;
			FieldCapacityFromSaxton__PercentageOfVolume = fieldCapacityFromSaxton;
			WiltingPointFromSaxton__PercentageOfVolume = wiltingPointFromSaxton;
			TemporaryWiltingPoint2FromSaxtonAsPAW = temporaryWiltingPoint2FromSaxtonAsPAW;
			DepletionFactorNotSureAboutThisFromSaxton = depletionFactorNotSureAboutThis;
			BulkDensityFromSaxton__g_per_cm_per_cm_per_cm = bulkDensityFromSaxton;
			HydraulicConductivityFromSaxton__mm_per_h = hydraulicConductivity__mm_per_h;
			PorosityFromGreenAmp = porosityFromGreenAmp;
			EffectivePorosityFromGreenAmp = effectivePorosity;
			SuctionHeadFromGreenAmp_manat_per_mm = suctionHead__manat_per_mm;
			HydraulicConductivityFromGreenAmp__mm_per_h = hydraulicConductivityFromGreenAmp__mm_per_h;
			InitialEffectiveSaturationFromWaterFromGreenAmp = initialEffectiveSaturationFromWater;
			IncreaseInSoilMoistureFromGreenAmp = increaseInSoilMoisture;
			SampleSizeFromGreenAmp = sampleSize;

		}

		public double HydraulicConductivityFromGreenAmp__cm_per_h()
		{
			// Converts the stored mm per hour value to cm per hour on each call, so only the mm
			// field needs to be kept.
			return UnitConversion.ConvertUnits(HydraulicConductivityFromGreenAmp__mm_per_h, "mm/h", "cm/h");
		}

		public double SuctionHead__manat_per_cm()
		{
			// Derived from the per-mm field through UnitConversion with these exact unit strings.
			return UnitConversion.ConvertUnits(SuctionHeadFromGreenAmp_manat_per_mm, "manat_per_mm", "manat_per_cm");
		}
	}

}
