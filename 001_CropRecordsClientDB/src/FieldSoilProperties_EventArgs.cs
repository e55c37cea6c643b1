/*
 * Carries a field ID, default Guid.Empty, alongside the base CR_EventArgs data.
 */
namespace CropRecordsClientDB;

public class FieldSoilProperties_EventArgs : CR_EventArgs
{
	public System.Guid FieldID = System.Guid.Empty;

	public FieldSoilProperties_EventArgs()
	{
	}
}
