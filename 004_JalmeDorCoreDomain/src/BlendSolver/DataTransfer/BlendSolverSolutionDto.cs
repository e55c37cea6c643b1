/*
 * The serializable form of a solution. Its product sequence keeps null slots.
 */
using CropRecordsPCL.Models;

namespace JalmeDor.Core.Domain.BlendSolver.DataTransfer;

public class BlendSolverSolutionDto
{
    public required SolverNutrientsDto SolverNutrients { get; set; }
    public required IEnumerable<BlendSolverProductDto> Products { get; set; }
}

public static class BlendSolverSolutionExtensions
{
    public static BlendSolverSolutionDto ToDto(this BlendSolverSolution solution)
    {
        return new BlendSolverSolutionDto
        {
            SolverNutrients = solution.SolutionNutrients.ToDto(),
            Products = solution.BlendProducts.Select(p =>
            {
                return p == null ? null : p.ToDto();
            })
        };
    }
}
