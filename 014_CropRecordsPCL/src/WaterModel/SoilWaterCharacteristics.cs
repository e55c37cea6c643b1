namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// Every number starts at double.MinValue, which marks it as not yet set. Check for that before
    /// using a value in arithmetic.
    /// </summary>
    public class SoilWaterCharacteristics
    {
        /// <summary>
        /// wilting point as a fraction of volume, e.g. 0.1509 for 15.09%
        /// </summary>
        public double WiltingPoint { get; set; } = double.MinValue;
        /// <summary>
        /// field capacity as a fraction of volume, e.g. 0.3230 for 32.30%
        /// </summary>
        public double FieldCapacity { get; set; } = double.MinValue;
        public double Saturation { get; set; } = double.MinValue;
        public double AvailableWater { get; set; } = double.MinValue;
        public double SaturatedHydraulicConductivityFromPaper { get; set; } = double.MinValue;
        public double SaturatedHydraulicConductivityFromProgram { get; set; } = double.MinValue;
        public double MatricBulkDensity { get; set; } = double.MinValue;
        public double AssumedMoistureIfCalculatingMOPOrMP { get; set; } = double.MinValue;
        public double MatricPotential { get; set; } = double.MinValue;
        public double MatricPlusOsmoticPotential { get; set; } = double.MinValue;
        public string Texture = "";
    }
}
