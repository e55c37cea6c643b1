// In-memory holder for a product's per-product selling price — fertilizer, blend, or package.
namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Price stays null until a price is set; PriceUnit is never null, and starts as an empty
    /// string.
    /// </summary>
    public class ProductPriceEntry
    {
        public double? Price { get; set; }

        public string PriceUnit { get; set; } = String.Empty;
    }
}
