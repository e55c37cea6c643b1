/*
 * Pairs a farm ID with a name, filled from an IFarm, from explicit values, or left at the
 * defaults.
 */
namespace CropRecordsPCL.Models
{
	public class FarmSummary
	{
		public Guid FarmID { get; set; }
		public string FarmName { get; set; }

		public FarmSummary()
		{
		}

		public FarmSummary(IFarm farm)
		{
			FarmID = farm.FarmID;
			FarmName = farm.FarmName;
		}

		public FarmSummary(Guid farmId, string farmName)
		{
			FarmID = farmId;
			FarmName = farmName;
		}
	}
}
