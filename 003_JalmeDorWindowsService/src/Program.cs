/*
 * Starts the process as an ASP.NET Core web host that can also run as a Windows service. NLog is
 * pointed at a file beside the executable before the first logger is made. The login, token,
 * broadcast and file-sync types are then registered as singletons, so they share one request
 * coordinator, one broadcaster and one message processor. Controllers and the SignalR hub are
 * mapped, and the hosted MainFileSyncService runs sync until the host stops.
 */
using CropRecordsClientDB;
using CropRecordsClientDB_Standard;
using CropRecordsClientDB_Standard.FileSyncService;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using NLog;
using JalmeDor.Core;
using JalmeDor.Core.Login;
using JaldaRen.JalmeDorLogins;
using CropRecordsPCL.Login;
using System.Diagnostics;
using System.Reflection;
using JalmeDorWindowsService.Hubs;
using JalmeDorWindowsService.Services;

namespace JalmeDorWindowsService;

/// <summary>
/// Adds "&lt;executable&gt;.nlog" as the first candidate NLog configuration file
/// and makes sure the common CropRecords data folder exists.
/// </summary>
public class NLogConfiguration
{
    public static void Configure()
    {
        string commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        string cropRecordsFolderPath = Path.Combine(commonAppDataPath, "CropRecords");

        // Failures are swallowed, so logging setup and startup continue even if the folder cannot
        // be created.
        if (!Directory.Exists(cropRecordsFolderPath))
        {
            try
            {
                Directory.CreateDirectory(cropRecordsFolderPath);
            }
            catch
            {
            }
        }

        List<string> candidateFilePaths = LogManager.LogFactory.GetCandidateConfigFilePaths().ToList();

        string exeName = Process.GetCurrentProcess().MainModule.FileName + ".nlog";

        // Index 0 makes NLog try the executable-named file first, for example App.exe gives
        // App.exe.nlog, before its usual candidates.
        candidateFilePaths.Insert(0, exeName);

        LogManager.LogFactory.SetCandidateConfigFilePaths(candidateFilePaths);
    }
}

public class Program
{
    public static async Task Main(string[] args)
    {
        Logger logger = null;
        try
        {
            // Logging is configured before the builder, so startup failures below can be logged.
            logger = ConfigureNLogLoggers();

            WriteAServiceStartingMessageToTheLogs(logger);

            // A Windows service does not start in its install folder, so the content root is
            // pinned to the executable's folder; otherwise the default leaves the usual choice.
            var options = new WebApplicationOptions()
            {
                Args = args,
                ContentRootPath = Microsoft.Extensions.Hosting.WindowsServices.WindowsServiceHelpers.IsWindowsService() ?
                                      AppContext.BaseDirectory : default
            };

            WebApplicationBuilder builder = WebApplication.CreateBuilder(options);

            builder.Services.AddSingleton<Logger>(logger);
            // The delegate resolves IJalmeDorLoginFactory when the settings are first requested,
            // so they get the JalmeDorLoginProxyFactory registered below.
            builder.Services.AddSingleton<IClientDeviceUserLoginSettings>(provider => new ClientDeviceUserLoginSettings() { JalmeDorLoginFactory = provider.GetRequiredService<IJalmeDorLoginFactory>() });
            // Uses the JalmeDorLoginConfig section of the app configuration when present, and
            // otherwise falls back to the production login config.
            builder.Services.AddSingleton(builder.Configuration.GetSection(nameof(JalmeDorLoginConfig)).Get<JalmeDorLoginConfig>() ?? JalmeDorLoginConfig_Factory.GetJalmeDorLoginConfig(DeploymentEnvironmentMapper.ToDomain(DeploymentEnvironment.Production)));
            builder.Services.AddSingleton<MELLAREXTokenCache, SRTokenCache_None>();
            builder.Services.AddSingleton<JalmeDorLoginServerConnection>();

            builder.Services.AddSingleton<IFileSyncServiceBroadcaster, FileSyncServiceBroadcaster>();
            // A single coordinator instance lets the pending requests of every login proxy be
            // found in one place.
            builder.Services.AddSingleton<JalmeDorLoginRequestCoordinator>();
            builder.Services.AddSingleton<IJalmeDorTokenProvider, JalmeDorTokenProvider>();
            builder.Services.AddSingleton<IJalmeDorLoginFactory, JalmeDorLoginProxyFactory>();

            builder.Services.AddSingleton<FileSyncServiceMessageProcessorArgs>(new FileSyncServiceMessageProcessorArgs()
            {
                InAppOnly = false,
                StartedFromWindowsService = true,
                FileSyncGlobal = FileSyncGlobalStatic.FileSyncGlobal
            });
            builder.Services.AddSingleton<FileSyncServiceMessageProcessor>();
            builder.Services.AddHostedService<MainFileSyncService>();

            // Add services to the container.

            builder.Services.AddControllers();
            
            builder.Services.AddEndpointsApiExplorer();
            builder.Services.AddSignalR((options) =>
            {
                // The server drops a client it has not heard from within 10 seconds and sends its
                // own keep-alive ping every 5 seconds.
                options.ClientTimeoutInterval = TimeSpan.FromSeconds(10);
                options.KeepAliveInterval = TimeSpan.FromSeconds(5);
            });
            builder.Host.UseWindowsService();
            var app = builder.Build();

            app.UseHttpsRedirection();
            app.UseAuthorization();
            app.MapControllers();
            app.MapHub<FileSyncSignalRHub>("/filesyncsignalr");

            await app.RunAsync();
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            logger?.Error(e); 
            // The exception is rethrown after logging, so the process fails; the stop message
            // below is written only after RunAsync returns normally.
            throw; 
        }
        logger?.Error("Stopping JalmeDorWindowsService");
    }

    private static Logger ConfigureNLogLoggers()
    {
        NLogConfiguration.Configure();

        Logger logger = LogManager.GetCurrentClassLogger();
        return logger;
    }

    private static void WriteAServiceStartingMessageToTheLogs(Logger logger)
    {
        Assembly assembly = Assembly.GetExecutingAssembly();
        string assemblyName = assembly.GetName().FullName;
        string assemblyVersion = assembly.GetName().Version.ToString();
        // Logs the full assembly name and version, so each start can be identified in the log.
        logger.Error($"Starting JalmeDorWindowsService 1c {assemblyName} {assemblyVersion}...");
    }
}
