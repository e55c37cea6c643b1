/*
 * Adds a domain ID and a unit to the shared JD resource members.
 */
namespace CropRecordsPCL.JohnDeere
{
	public class MJD_AbstractMeasurement : MJD_Resource
	{
		public string VRDomainId { get; set; }
		public string Unit { get; set; }
	}
}
