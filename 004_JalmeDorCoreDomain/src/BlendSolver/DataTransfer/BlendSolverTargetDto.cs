/*
 * The serializable form of a target: minimum and maximum nutrients plus the range types.
 */
using CropRecordsPCL.Models;

namespace JalmeDor.Core.Domain.BlendSolver.DataTransfer;

public class BlendSolverTargetDto
{
    public required SolverNutrientsDto Minimum { get; set; }
    public required SolverNutrientsDto Maximum { get; set; }
    public required BlendSolverNutrientsRangeTypeDto RangeType { get; set; }
}
