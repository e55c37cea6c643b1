using CropRecordsPCL;
using CropRecordsPCL.Helper.FileSync;
using CropRecordsPCL.Maps;
using CropRecordsPCL.Models.YieldPotentialProgram;
using CropRecordsPCL.ServerConnection.ElnoRex;
using Microsoft.Extensions.DependencyInjection;
using RenraTec.Services;

namespace JalmeDor.Tests.Core;

public class CoreRegistrationTests
{
    // The SWAT Cam, yield potential and device screens take these from the user's provider, which
    // registers the core through its SRDI scan.
    [Fact]
    public void TheCoreScanRegistersWhatTheScreensTake()
    {
        var services = new ServiceCollection();
        services.RegisterDIForCropRecordsCore();

        var registered = services.Select(d => d.ServiceType).ToHashSet();
        Assert.Subset(registered, new HashSet<Type>
        {
            typeof(ServerRequestService), typeof(IElnoRexImageServerRequest), typeof(FileSyncUtils),
            typeof(YieldPotentialProgramAutoGenerator), typeof(YPPProfitMapsAutoGenerator),
            typeof(IVrZoneExpenseProvider), typeof(IMapTileDownloader),
        });
    }
}
