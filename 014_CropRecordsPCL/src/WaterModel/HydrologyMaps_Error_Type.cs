/*
 * Severity levels from Error to Info; Error comes first and so is the default.
 */
namespace CropRecordsPCL.WaterModel
{
	public enum HydrologyMaps_Error_Type
	{
		Error,
		Warning,
		Info
	}
}
