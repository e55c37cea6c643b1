/*
 * Registers the yield goal generator services: the calculator services via
 * AddYieldGeneratorCalculator, then the repository as a singleton behind its interface. The
 * collection is returned so calls can be chained.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Generator.Calculator;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Repository;
public static class ServiceExtension
{
    public static IServiceCollection AddYieldGoalGeneratorServices(this IServiceCollection services)
    {
        services.AddYieldGeneratorCalculator();
        services.AddSingleton<IYieldGoalGeneratorRepository, YieldGoalGeneratorRepository>();
        return services;
    }
}
