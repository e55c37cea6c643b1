/*
 * Holds a minimum, a maximum and a range type for one nutrient; the parameterless constructor
 * leaves both bounds at -1.
 */
namespace JalmeDor.Core.Domain.BlendSolver;

public class BlendSolverNutrientTarget
{
    public BlendSolverNutrientTarget()
    {}

    public BlendSolverNutrientTarget(double minimum, double maximum, BlendSolverRangeType rangeType)
    {
        Minimum = minimum;
        Maximum = maximum;
        RangeType = rangeType;
    }

    public double Minimum { get; set; } = -1;
    public double Maximum { get; set; } = -1;
    public BlendSolverRangeType RangeType { get; set; }    
}
