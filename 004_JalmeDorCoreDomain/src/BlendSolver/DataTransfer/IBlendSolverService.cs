/*
 * Asynchronous contract that returns an array of solution DTOs for one calculation DTO.
 */
using System.Threading.Tasks;

namespace JalmeDor.Core.Domain.BlendSolver.DataTransfer
{
    public interface IBlendSolverService
    {
        Task<BlendSolverSolutionDto[]> GetBlendSolution(BlendSolverCalculationDto calculation);
    }
}
