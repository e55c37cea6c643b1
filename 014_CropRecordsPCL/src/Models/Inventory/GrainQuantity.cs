/*
 * Holds a grain amount, unit, description and variety breakdown, starting at zero, empty strings
 * and an empty list.
 */
namespace CropRecordsPCL.Models.Inventory
{
	public class GrainQuantity
	{
		public double Quantity { get; set; }
		public string QuantityUnit { get; set; }
		public string Description { get; set; }
		public List<GrainQuantityVariety> Varieties { get; set; }

		public GrainQuantity()
		{
			Quantity = 0;
			QuantityUnit = "";
			Description = "";
			Varieties = new();
		}
    }
}
