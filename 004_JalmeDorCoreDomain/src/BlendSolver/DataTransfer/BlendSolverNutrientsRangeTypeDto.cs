/*
 * Converts eleven-nutrient range-type sets to and from DTOs and formats them as text. Any
 * IBlendSolverNutrientsRangeType can be the source. Every DTO member is required, so an object
 * initializer must set all eleven. BlendSolverNutrientsRangeType and its DTO convert through these
 * methods and its DTO constructor.
 */
using CropRecordsPCL.Models;

namespace JalmeDor.Core.Domain.BlendSolver.DataTransfer;

public static class BlendSolverNutrientsRangeExtensions
{
    public static BlendSolverNutrientsRangeTypeDto ToDto(this IBlendSolverNutrientsRangeType source)
    {
        return new BlendSolverNutrientsRangeTypeDto
        {
            N = source.N,
            P = source.P,
            K = source.K,
            S = source.S,
            Ca = source.Ca,
            Mg = source.Mg,
            Zn = source.Zn,
            Cu = source.Cu,
            B = source.B,
            Mn = source.Mn,
            Fe = source.Fe
        };
    }

    /// <summary>
    /// Despite its name, this writes source into the extended target object. Every one of the
    /// eleven properties is overwritten, and any implementation can serve as the source.
    /// </summary>
    public static void FromDto(this IBlendSolverNutrientsRangeType target, IBlendSolverNutrientsRangeType source)
    {
        target.N = source.N;
        target.P = source.P;
        target.K = source.K;
        target.S = source.S;
        target.Ca = source.Ca;
        target.Mg = source.Mg;
        target.Zn = source.Zn;
        target.Cu = source.Cu;
        target.B = source.B;
        target.Mn = source.Mn;
        target.Fe = source.Fe;
    }

    /// <summary>
    /// Labels each value, for example "N:Any, P:Any, ..." for a default instance.
    /// </summary>
    public static string ToNutrientRangeString(this IBlendSolverNutrientsRangeType n)
    {
        return $"N:{n.N}, P:{n.P}, K:{n.K}, S:{n.S}, Ca:{n.Ca}, Mg:{n.Mg}, Zn:{n.Zn}, Cu:{n.Cu}, B:{n.B}, Mn:{n.Mn}, Fe:{n.Fe}";
    }
}

public class BlendSolverNutrientsRangeTypeDto : IBlendSolverNutrientsRangeType
{
    public required BlendSolverRangeType N { get; set; }
    public required BlendSolverRangeType P { get; set; }
    public required BlendSolverRangeType K { get; set; }
    public required BlendSolverRangeType S { get; set; }
    public required BlendSolverRangeType Ca { get; set; }
    public required BlendSolverRangeType Mg { get; set; }
    public required BlendSolverRangeType Zn { get; set; }
    public required BlendSolverRangeType Cu { get; set; }
    public required BlendSolverRangeType B { get; set; }
    public required BlendSolverRangeType Mn { get; set; }
    public required BlendSolverRangeType Fe { get; set; }
}
