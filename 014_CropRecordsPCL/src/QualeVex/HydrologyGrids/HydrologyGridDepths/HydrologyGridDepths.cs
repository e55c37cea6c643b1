/*
 * Text labels for soil depth layers, exposed as compile-time string constants.
 */
namespace CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths
{
	public static class HydrologyGridDepths
	{
		public const string TotalProfile = "Total Profile";
		public const string EvaporableZone = "Evaporable Zone";
		/// <summary>
		/// Names and text differ here: RootZone is "Developed Root Zone" and PotentialRootZone is
		/// "Undeveloped Root Zone", so compare by the text value.
		/// </summary>
		public const string RootZone = "Developed Root Zone";
		public const string TotalRootZone = "Total Potential Root Zone";
		public const string SubSoil = "SubSoil";
		public const string PotentialRootZone = "Undeveloped Root Zone";
	}
}
