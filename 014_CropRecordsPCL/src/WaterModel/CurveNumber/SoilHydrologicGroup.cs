namespace CropRecordsPCL.WaterModel.CurveNumber
{
	/// <summary>
	///     https://en.wikipedia.org/wiki/Runoff_curve_number#Definitions
	/// </summary>
	public enum SoilHydrologicGroup
	{
		/// <summary>
		///     The a
		/// </summary>
		A = 0,

		/// <summary>
		///     The b
		/// </summary>
		B = 1,

		/// <summary>
		///     The c
		/// </summary>
		C = 2,

		/// <summary>
		///     The d
		/// </summary>
		D = 3,

		/// <summary>
		///     The error
		/// </summary>
		Error = 4
	}
}
