
/*
 * Carries a blend component's percent, weight per gallon and price.
 */
namespace CropRecordsPCL.Models.Fertilizer.Blend;

public class BlendComponentPrice
{
	public double Percent { get; set; }
	public double LbsPerImperialGallon { get; set; }
	public PricePerQuantity Price { get; set; } = new();
}
