/*
 * An ArgumentException subtype whose only constructor takes a message.
 */
namespace CropRecordsPCL.Models.Fertilizer.ProductNutrients;

public class BuildProductError : ArgumentException
{
	public BuildProductError(string message)
		: base(message)
	{
	}
}
