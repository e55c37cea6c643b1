/*
 * Names three soil test report kinds, the last being Custom.
 */
namespace CropRecordsPCL.Reports
{
	public enum SoilTestReportType 
	{ 
		Eldafen,
		AandL,
		Custom
	}
}
