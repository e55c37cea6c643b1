namespace CropRecordsPCL.Models;

// This is a price entry for blend priceEntry lists.
// Methods and properties specific to blend pricelists belong here.
public class BlendPriceEntry : ProductPriceEntry
{
}
