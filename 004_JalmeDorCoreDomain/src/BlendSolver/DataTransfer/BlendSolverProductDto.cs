/*
 * The serializable form of a product, with init-only required members. Fertilizer and Blend are
 * not carried.
 */
using CropRecordsPCL.Models;

namespace JalmeDor.Core.Domain.BlendSolver.DataTransfer;

public class BlendSolverProductDto
{
    public required string Name { get; init; }
    public required string SolverKey { get; init; }
    public required double Amount { get; init; }
    public required double LbsPerImperialGallon { get; init; }
    public required string PriceUnit { get; init; }
    public required SolverNutrientsDto Nutrients { get; init; }
    public required double RequiredAmount { get; init; }
}

public static class BlendSolverProductExtensions
{
    /// <summary>
    /// SolverKey is copied as it is, so the product rebuilt from this DTO keeps the same key.
    /// </summary>
    public static BlendSolverProductDto ToDto(this BlendSolverProduct product)
    {
        return new BlendSolverProductDto
        {
            Name = product.Name,
            SolverKey = product.SolverKey,
            Amount = product.Amount,
            LbsPerImperialGallon = product.LbsPerImperialGallon,
            PriceUnit = product.PriceUnit,
            Nutrients = product.Nutrients.ToDto(),
            RequiredAmount = product.RequiredAmount
        };
    }
}
