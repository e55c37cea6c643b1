
/*
 * Describes one product layer: its point grid, product name, a conversion factor defaulting to 1,
 * decimal precision and interpolation flag.
 */
namespace CropRecordsPCL.Models.VariableRate.Prescriptions;

public class VariableRatePrescriptionGroupLayer_Properties
{
  public double[,] LayerPoints { get; set; }
  public string ProductName { get; set; } = string.Empty;
  public double ConversionFactor { get; set; } = 1;
  public int DecimalPrecision { get; set; }
  public bool Interpolated { get; set; }
}
