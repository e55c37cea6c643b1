/*
 * Groups eleven double-valued members under short names, so callers can carry one set of figures
 * as a single object.
 */
namespace CropRecordsPCL.Models
{
    public interface INutrients
    {
        double N { get; set; }
        double P { get; set; }
        double K { get; set; }
        double S { get; set; }
        double B { get; set; }
        double Ca { get; set; }
        double Mg { get; set; }
        double Mn { get; set; }
        double Cu { get; set; }
        double Fe { get; set; }
        double Zn { get; set; }
    }
}
