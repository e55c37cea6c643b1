/*
 * Registers one shared YieldGeneratorCalculator as IYieldGeneratorCalulator; each of its calls
 * builds a fresh calculation.
 */
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Generator.Calculator;

public static class ServiceExtensions
{
    public static void AddYieldGeneratorCalculator(this IServiceCollection services) =>
        services.AddSingleton<IYieldGeneratorCalulator, YieldGeneratorCalculator>();
}
