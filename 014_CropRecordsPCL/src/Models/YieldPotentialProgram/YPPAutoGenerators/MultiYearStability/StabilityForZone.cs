/*
 * Holds one zone's figures for one year. Stability is derived as 200 minus the coefficient of
 * variation, so a CV of 30 gives 170 and lower variation scores higher.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPAutoGenerators.MultiYearStability;
public class StabilityForZone
{
    public string ZoneNumber { get; set; } = "";
    public double CoefficientOfVariation { get; set; }
    public double Stability { get { 
            // -1 * (CoeffOfVariation - 200)
            return -1 * (CoefficientOfVariation - 200);
        } }
    public double YieldPercentOfFieldAverage { get; set; }
}
