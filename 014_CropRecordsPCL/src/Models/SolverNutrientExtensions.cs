/*
 * Copy helpers for ISolverNutrients that mirror the plain nutrient ones but also carry Price;
 * ToDto returns a new detached object.
 */
namespace CropRecordsPCL.Models;

public static class SolverNutrientExtensions
{
    public static SolverNutrientsDto ToDto(this ISolverNutrients nutrient)
    {
        return new SolverNutrientsDto
        {
            N = nutrient.N,
            P = nutrient.P,
            K = nutrient.K,
            S = nutrient.S,
            Ca = nutrient.Ca,
            Mg = nutrient.Mg,
            Zn = nutrient.Zn,
            Cu = nutrient.Cu,
            B = nutrient.B,
            Mn = nutrient.Mn,
            Fe = nutrient.Fe,
            Price = nutrient.Price
        };
    }

    /// <summary>
    /// Overwrites the receiver's eleven nutrients and its Price in place from source.
    /// </summary>
    public static void FromDto(this ISolverNutrients nutrient, ISolverNutrients source)
    {
        nutrient.N = source.N;
        nutrient.P = source.P;
        nutrient.K = source.K;
        nutrient.S = source.S;
        nutrient.Ca = source.Ca;
        nutrient.Mg = source.Mg;
        nutrient.Zn = source.Zn;
        nutrient.Cu = source.Cu;
        nutrient.B = source.B;
        nutrient.Mn = source.Mn;
        nutrient.Fe = source.Fe;
        nutrient.Price = source.Price;
    }
}
