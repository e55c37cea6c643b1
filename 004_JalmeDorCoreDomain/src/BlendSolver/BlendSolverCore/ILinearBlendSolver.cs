/*
 * Contract for a solver that turns a target and products into a list of values.
 */
using System.Collections.Generic;

namespace JalmeDor.Core.Domain.BlendSolver.BlendSolverCore
{
    public interface ILinearBlendSolver
    {
        List<double> GetSolution(BlendSolverTarget target, List<BlendSolverProduct> products, bool applyGoal, string goalProperty = "Price");
    }
}
