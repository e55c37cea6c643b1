
/*
 * Plain property bag carrying the same price and eleven nutrient values as SolverNutrients,
 * without its arithmetic, tolerance equality or text forms.
 */
namespace CropRecordsPCL.Models;

public class SolverNutrientsDto : ISolverNutrients, INutrients {
    public double N { get; set; }
    public double P { get; set; }
    public double K { get; set; }
    public double S { get; set; }
    public double Ca { get; set; }
    public double Mg { get; set; }
    public double Zn { get; set; }
    public double Cu { get; set; }
    public double B { get; set; }
    public double Mn { get; set; }
    public double Fe { get; set; }
    public double Price { get; set; }
}
