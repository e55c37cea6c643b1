/*
 * Each call builds a new, separate container, so one user's services never mix with another's. The
 * shared FileSyncGlobal from FileSyncGlobalStatic is also registered, so every provider hands out
 * that same instance.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages;
using CropRecordsPCL.AuthenticationTokens;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.FileSync;
using CropRecordsClientDB.Files;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsClientDB_Standard.DependencyInjection
{
    /// <summary>
    /// Builds the services of one client device user for the file sync: the user and its data
    /// context, the logger, and every class of the core marked for registration.
    /// </summary>
    public class FileSyncGlobalDependencyInjection
    {
        public FileSyncGlobalDependencyInjection() { }

        public static IServiceProvider SetupDependencyInjectionForClientDeviceUser(ClientDeviceUser clientDeviceUser)
        {
            var services = new ServiceCollection();
            services.AddNLogLogger();
            services.AddSingleton(clientDeviceUser);
            // The user is registered as both its concrete type and IClientDeviceUser, so both
            // resolve to the same object.
            services.AddSingleton<IClientDeviceUser>(clientDeviceUser);
            // The data context and dbinfo are fetched once, while building, not on each resolve.
            services.AddSingleton(clientDeviceUser.CRDataContext());
            services.AddSingleton(clientDeviceUser.dbinfo);
            // In factory form, GetSRServerConnection runs on first resolve rather than while
            // building, and its result is then kept as the singleton.
            services.AddSingleton(_ => clientDeviceUser.GetSRServerConnection());
            services.AddSingleton<ICRIO, CRIO>();
            services.AddSingleton<CRHttpWrapper>();
            services.AddSingleton<CRFileSyncClientOptions>();
            services.AddSingleton(FileSyncGlobalStatic.FileSyncGlobal);
            services.AddSingleton(new FileSyncStatusStruct(false) { ClientDeviceID = clientDeviceUser.ClientDeviceID, ClientDeviceUserID = clientDeviceUser.ClientDeviceUserID });
            services.RegisterDIForCropRecordsCore();
            return services.BuildServiceProvider();
        }
    }
}
