/*
 * Enumerations of blend solver constraint kinds and nutrient range kinds, each including an Error
 * member.
 */
namespace JalmeDor.Core.Domain.BlendSolver
{
    public enum BlendSolverConstaintType
    {
        None = 0,
        Percent = 1,
        Pounds = 2,
        Error = 3
    }
    public enum BlendSolverRangeType
    {
        Standard = 0,
        Equals = 1,
        GreaterThanOrEqual = 2,
        Any = 3,
        Error = 4
    }

}
