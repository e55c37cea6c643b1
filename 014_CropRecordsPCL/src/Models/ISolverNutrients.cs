/*
 * Adds a double Price to everything INutrients declares.
 */
namespace CropRecordsPCL.Models
{
	public interface ISolverNutrients : INutrients
	{
		double Price { get; set; }
	}


}
