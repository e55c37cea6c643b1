/*
 * One variety entry for GrainQuantity.Varieties, with a percentage; it starts at Guid.Empty, empty
 * strings and zero.
 */
namespace CropRecordsPCL.Models.Inventory
{
	public class GrainQuantityVariety
	{
		public Guid CropVarietyID { get; set; }
		public string CropVarietyDescription { get; set; }
		public string CropVarietyName { get; set; }
		public double Percentage { get; set; }
		
		public GrainQuantityVariety()
		{
			CropVarietyID = Guid.Empty;
			CropVarietyDescription = "";
			CropVarietyName = "";
			Percentage = 0;
		}
    }
}
