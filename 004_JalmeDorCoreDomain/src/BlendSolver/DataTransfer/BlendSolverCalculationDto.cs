/*
 * The input for one blend calculation: a target, the candidate products and whether price is
 * ignored.
 */
namespace JalmeDor.Core.Domain.BlendSolver.DataTransfer;

public class BlendSolverCalculationDto
{
    public required BlendSolverTargetDto Target { get; set; }
    public required IEnumerable<BlendSolverProductDto> Products { get; set; }
    public required bool IgnorePrice { get; set; }
}
