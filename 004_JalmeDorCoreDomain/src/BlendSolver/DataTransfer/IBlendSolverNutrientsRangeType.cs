/*
 * Settable per-nutrient range settings used for data transfer, with one BlendSolverRangeType for
 * each of eleven nutrients from N through Fe.
 */
using CropRecordsPCL.Models;

namespace JalmeDor.Core.Domain.BlendSolver.DataTransfer
{
    public interface IBlendSolverNutrientsRangeType
    {
        /// <summary>
        /// Each property holds one range kind, such as Equals or GreaterThanOrEqual.
        /// </summary>
        BlendSolverRangeType N { get; set; }
        BlendSolverRangeType P { get; set; }
        BlendSolverRangeType K { get; set; }
        BlendSolverRangeType S { get; set; }
        BlendSolverRangeType Ca { get; set; }
        BlendSolverRangeType Mg { get; set; }
        BlendSolverRangeType Zn { get; set; }
        BlendSolverRangeType Cu { get; set; }
        BlendSolverRangeType B { get; set; }
        BlendSolverRangeType Mn { get; set; }
        BlendSolverRangeType Fe { get; set; }
    }
}
