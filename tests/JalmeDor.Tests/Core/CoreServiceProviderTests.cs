using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;

namespace JalmeDor.Tests.Core;

public class CoreServiceProviderTests
{
    [Fact]
    public void RegisteredCoreServicesResolve()
    {
        var services = new ServiceCollection();
        services.AddNLogLogger();
        services.RegisterDIForCropRecordsCore();
        using var provider = services.BuildServiceProvider();

        Assert.NotNull(provider.GetRequiredService<IVariableRatePrescription_Manager>());
    }
}
