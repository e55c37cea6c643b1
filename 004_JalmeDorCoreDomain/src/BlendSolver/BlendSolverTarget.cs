/*
 * A nutrient target: minimum and maximum nutrient values plus a range type for each nutrient. All
 * three properties start as new default instances rather than null. The class can be built from
 * its DTO and compared by value.
 */
using CropRecordsPCL.Models;
using JalmeDor.Core.Domain.BlendSolver.DataTransfer;

namespace JalmeDor.Core.Domain.BlendSolver;

public class BlendSolverTarget
{
    public BlendSolverTarget()
    {

    }

    public BlendSolverTarget(SolverNutrients minimum, SolverNutrients maximum, BlendSolverNutrientsRangeType rangeType)
    {
        Minimum = minimum;
        Maximum = maximum;
        RangeType = rangeType;
    }

    public BlendSolverTarget(BlendSolverTargetDto dto)
    {
        Minimum = new SolverNutrients(dto.Minimum);
        Maximum = new SolverNutrients(dto.Maximum);
        RangeType = new BlendSolverNutrientsRangeType(dto.RangeType);
    }

    public SolverNutrients Minimum { get; set; } = new SolverNutrients();
    public SolverNutrients Maximum { get; set; } = new SolverNutrients();
    public BlendSolverNutrientsRangeType RangeType { get; set; } = new BlendSolverNutrientsRangeType();

    public override bool Equals(object obj)
    {
        if (obj is not BlendSolverTarget)
        {
            return false;
        }

        BlendSolverTarget otherTarget = (BlendSolverTarget)obj;

        // The range types are compared with Equals, while the minimum and maximum use the ==
        // operator of SolverNutrients.
        return this.RangeType.Equals(otherTarget.RangeType) &&
               this.Minimum == otherTarget.Minimum &&
               this.Maximum == otherTarget.Maximum;
    }

    public override int GetHashCode()
    {
        // Use HashCode.Combine for robust hash code generation from multiple properties.
        // This automatically handles nulls for reference types.
        return HashCode.Combine(Minimum, Maximum, RangeType);
    }
}
