/*
 * Holds one constraint value and its constraint type; the parameterless constructor leaves
 * Constraint at -1.
 */
namespace JalmeDor.Core.Domain.BlendSolver;

public class BlendSolverNutrientConstraint
{
    public BlendSolverNutrientConstraint()
    {   
    }

    public BlendSolverNutrientConstraint(double constraint, BlendSolverConstaintType constraintType)
    {
        Constraint = constraint;
        ConstraintType = constraintType;
    }

    public double Constraint { get; set; } = -1;
    public BlendSolverConstaintType ConstraintType { get; set; }        
}
