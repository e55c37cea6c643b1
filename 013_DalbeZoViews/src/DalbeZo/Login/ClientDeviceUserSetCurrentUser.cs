using CropRecordsClientDB;
using CropRecordsClientDB.Files;
using CropRecordsClientDB_Standard;
using CropRecordsClientDB_Standard.FileSyncService;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Repository;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.TelveVex;
using CropRecordsWPF;
using DalbeZo.Views;
using JalmeDor.Core;
using JalmeDor.Core.GIS.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Login
{
    /// <summary>
    /// Makes a client device user the signed-in user: builds the user's service provider and sets
    /// it as the user's CurrentUser.
    /// </summary>
    public static class ClientDeviceUserSetCurrentUser
    {
        public static void SetCurrentUser(this ClientDeviceUser clientDeviceUser, CropRecordsApp app)
        {
            clientDeviceUser.CurrentUser = new CurrentUser(BuildServiceProvider(clientDeviceUser, app));
        }

        /// <summary>
        /// What the program puts in for the user (the app, the user, its databases and server
        /// connection, file access, the file sync state and the file-sync service's client, the sign-in), then every class of the
        /// core, GIS, reports, this program and CropRecordsWPF marked for registration.
        /// </summary>
        public static IServiceProvider BuildServiceProvider(ClientDeviceUser clientDeviceUser, CropRecordsApp app)
        {
            var services = new ServiceCollection();
            services.AddNLogLogger();

            services.AddSingleton(app);
            services.AddSingleton(clientDeviceUser);
            services.AddSingleton<IClientDeviceUser>(clientDeviceUser);
            var dataContext = clientDeviceUser.CRDataContext();
            services.AddSingleton(dataContext);
            services.AddSingleton(dataContext.UserDBInfo);
            services.AddSingleton(_ => clientDeviceUser.GetSRServerConnection());
            services.AddSingleton<ICRIO, CRIO>();
            services.AddSingleton(sp => new CRHttpWrapper(sp.GetRequiredService<ILogger<CRHttpWrapper>>(), sp.GetRequiredService<ICRIO>()));
            services.AddSingleton(FileSyncGlobalStatic.FileSyncGlobal);
            services.AddSingleton(new CRFileSyncClientOptions { ClientType = CRFileSyncClientType.Windows64 });
            services.AddSingleton(new FileSyncStatusStruct(false));
            services.AddSingleton<JalmeDorLoginRequestCoordinator>();
            services.AddSingleton(_ => CropRecordsClientDB.Sync.FileSyncService_IPCClient_Provider.FileSyncService_Client);
            services.AddSingleton(sp => new CropRecordsPCL.Sync.CropRecordsServer(sp.GetRequiredService<ILogger<CropRecordsPCL.Sync.CropRecordsServer>>(), sp.GetRequiredService<CRHttpWrapper>(), new CropRecordsPCL.Sync.ServerInfo(clientDeviceUser.ServerName), sp.GetRequiredService<ICRIO>(), sp.GetRequiredService<ITempDirectoryPaths>()));

            services.AddJalmeDorSimpleClientAuth(new JalmeDorLoginArgs
            {
                JalmeDorLoginLauncher = new JalmeDorLoginLauncher_Desktop(app),
                ServerName = clientDeviceUser.ServerName
            });
            services.RegisterDIForCropRecordsCore();
            services.RegisterDIForCropRecordsGIS();
            services.RegisterDIForCropRecordsCoreReports();
            services.AddTelveVexServices();
            services.AddYieldGoalGeneratorServices();
            services.ScanAssemblyForSRDIAttributes<CropRecordsApp>();
            services.ScanAssemblyForSRDIAttributes<ViewModelBaseWPF>();

            return services.BuildServiceProvider();
        }
    }
}
