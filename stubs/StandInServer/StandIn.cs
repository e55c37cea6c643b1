// Stand-in for the outside servers that the program calls and that can't be had here. So far: the
// JalmeDor login server (JalmeDorLoginConfig.Authority; see LoginStandIn.cs), the farm-records
// app server (ClientDeviceUser.ServerName; see AppServerStandIn.cs and, for the file sync,
// FileSyncStandIn.cs) and S3 for the synced files (S3StandIn.cs).
// Run: dotnet run --project stubs/StandInServer -- --urls http://127.0.0.1:5100

namespace StandInServer;

public static class StandIn
{
    public static async Task Main(string[] args)
    {
        await Build(args).RunAsync();
    }

    /// <summary>
    /// The stand-in with all its routes; args as for any ASP.NET Core program (--urls).
    /// </summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Services.AddSingleton<LoginStandIn>();
        builder.Services.AddSingleton<AppServerStandIn>();
        builder.Services.AddSingleton<FileSyncStandIn>();
        builder.Services.AddSingleton<S3StandIn>();

        var app = builder.Build();
        app.MapLoginRoutes();
        app.MapAppServerRoutes();
        app.MapS3Routes();
        return app;
    }

    /// <summary>
    /// Starts the stand-in on url (port 0 takes a free port) and returns it running; its Urls
    /// then hold the address it listens on.
    /// </summary>
    public static async Task<WebApplication> StartAsync(string url)
    {
        var app = Build(new[] { "--urls", url });
        await app.StartAsync();
        return app;
    }
}
