/*
 * Holds a range type for each of eleven nutrients (N, P, K, S, Ca, Mg, Zn, Cu, B, Mn, Fe). Each
 * one defaults to Any. Instances can be built from the DTO form, copied, compared by value and
 * hashed.
 */
using JalmeDor.Core.Domain.BlendSolver.DataTransfer;

namespace JalmeDor.Core.Domain.BlendSolver;

public class BlendSolverNutrientsRangeType : IBlendSolverNutrientsRangeType
{
    public BlendSolverNutrientsRangeType()
    {
    }

    /// <summary>
    /// Copies all eleven range types from the DTO, so a ToDto round trip gives back an equal
    /// instance.
    /// </summary>
    public BlendSolverNutrientsRangeType(BlendSolverNutrientsRangeTypeDto dto)
    {
        N = dto.N;
        P = dto.P;
        K = dto.K;
        S = dto.S;
        Ca = dto.Ca;
        Mg = dto.Mg;
        Zn = dto.Zn;
        Cu = dto.Cu;
        B = dto.B;
        Mn = dto.Mn;
        Fe = dto.Fe;
    }

    public BlendSolverRangeType N { get; set; } = BlendSolverRangeType.Any;
    public BlendSolverRangeType P { get; set; } = BlendSolverRangeType.Any;
    public BlendSolverRangeType K { get; set; } = BlendSolverRangeType.Any;
    public BlendSolverRangeType S { get; set; } = BlendSolverRangeType.Any;
    public BlendSolverRangeType Ca { get; set; } = BlendSolverRangeType.Any;
    public BlendSolverRangeType Mg { get; set; } = BlendSolverRangeType.Any;
    public BlendSolverRangeType Zn { get; set; } = BlendSolverRangeType.Any;
    public BlendSolverRangeType Cu { get; set; } = BlendSolverRangeType.Any;
    public BlendSolverRangeType B { get; set; } = BlendSolverRangeType.Any;
    public BlendSolverRangeType Mn { get; set; } = BlendSolverRangeType.Any;
    public BlendSolverRangeType Fe { get; set; } = BlendSolverRangeType.Any;

    public BlendSolverNutrientsRangeType GetShallowCopy()
    {
        // MemberwiseClone copies the eleven range-type properties into a new object.
        return (BlendSolverNutrientsRangeType)MemberwiseClone();
    }

    public override string ToString()
    {
        return $"{N} {P} {K} {S} {Ca} {Mg} {Zn} {Cu} {B} {Mn} {Fe}";
    }

    /// <summary>
    /// Returns false for null and for any object that is not a BlendSolverNutrientsRangeType.
    /// Otherwise every one of the eleven nutrients must match.
    /// </summary>
    public override bool Equals(object obj)
    {
        if(obj is not BlendSolverNutrientsRangeType)
        {
            return false;
        }

        BlendSolverNutrientsRangeType otherNutrient = (BlendSolverNutrientsRangeType)obj;
        return this.N == otherNutrient.N && this.P == otherNutrient.P && this.K == otherNutrient.K && this.S == otherNutrient.S && this.Ca == otherNutrient.Ca &&
               this.Mg == otherNutrient.Mg && this.Zn == otherNutrient.Zn && this.Cu == otherNutrient.Cu && this.B == otherNutrient.B && this.Mn == otherNutrient.Mn && this.Fe == otherNutrient.Fe;
    }

    /// <summary>
    /// Hashes the same eleven properties that Equals compares, so objects that are equal get equal
    /// hashes.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add((int)N);
        hash.Add((int)P);
        hash.Add((int)K);
        hash.Add((int)S);
        hash.Add((int)Ca);
        hash.Add((int)Mg);
        hash.Add((int)Zn);
        hash.Add((int)Cu);
        hash.Add((int)B);
        hash.Add((int)Mn);
        hash.Add((int)Fe);
        return hash.ToHashCode();
    }
}
