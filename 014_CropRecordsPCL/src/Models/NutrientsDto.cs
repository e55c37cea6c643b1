/*
 * A plain mutable holder for the eleven nutrient values, the concrete type that the nutrient
 * extension helpers create and return.
 */
namespace CropRecordsPCL.Models;

public class NutrientsDto : INutrients
{
    public double N { get; set; }
    public double P { get; set; }
    public double K { get; set; }
    public double S { get; set; }
    public double Ca { get; set; }
    public double Mg { get; set; }
    public double Cu { get; set; }
    public double B { get; set; }
    public double Zn { get; set; }
    public double Mn { get; set; }
    public double Fe { get; set; }
}
