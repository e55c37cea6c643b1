// Stand-in for the farm-records app server (ClientDeviceUser.ServerName + "/api1", or "/api" for a
// localhost server name) as SRServerConnection2 reaches it: POST
// {api}/SRAuthenticatedSimple/SRSimpleRequest?...&requesttype=<request DTO type name>, with a Bearer
// token the login stand-in gave (anything else is answered 401), the request JSON sent as a JSON
// string, and the result JSON answered as a JSON string. Here: GetUserEulaInformationRequestDTO, the
// user's standing with the licence agreement in force; the file-sync requests are answered by
// FileSyncStandIn.cs.

using System.Collections.Concurrent;
using System.Text.Json;

namespace StandInServer;

public class AppServerStandIn
{
    private readonly ConcurrentDictionary<(Guid UserId, string EulaVersion), long> _acceptedUtcTicks = new();

    /// <summary>
    /// The agreement in force (plain stand-in text).
    /// </summary>
    public Eula CurrentEula { get; } = new Eula("1.0", "Stand-in end-user licence agreement.", true,
        "Stand-in agreement", new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks);

    /// <summary>
    /// Records that a user accepted an agreement version at the given UTC ticks.
    /// </summary>
    public void RecordAcceptance(Guid userId, string eulaVersion, long acceptedUtcTicks)
    {
        _acceptedUtcTicks[(userId, eulaVersion)] = acceptedUtcTicks;
    }

    /// <summary>
    /// Whether and when the user accepted the agreement in force; a user who has not accepted it
    /// gets DateTime.MinValue ticks.
    /// </summary>
    public UserEulaInformation EulaInformationFor(Guid userId)
    {
        bool accepted = _acceptedUtcTicks.TryGetValue((userId, CurrentEula.EulaVersion), out long ticks);
        return new UserEulaInformation(accepted, CurrentEula, accepted ? ticks : DateTime.MinValue.Ticks);
    }

    public record Eula(string EulaVersion, string EulaText, bool IsActive, string Description, long LastModifiedUtcTicks);

    public record UserEulaInformation(bool HasAcceptedCurrentEula, Eula CurrentEula, long AcceptedDateUtcTicks);

    public record GetUserEulaInformationRequest(Guid UserId, Guid ContactId);

    public record GetUserEulaInformationResult(UserEulaInformation UserEulaInformation);
}

public static class AppServerRoutes
{
    public static void MapAppServerRoutes(this WebApplication app)
    {
        foreach (var api in new[] { "/api1", "/api" })
        {
            app.MapPost(api + "/SRAuthenticatedSimple/SRSimpleRequest", SimpleRequest);
        }
    }

    private static async Task<IResult> SimpleRequest(HttpRequest request, AppServerStandIn appServer, LoginStandIn login, FileSyncStandIn fileSync)
    {
        string authorization = request.Headers.Authorization.ToString();
        Guid? userId = authorization.StartsWith("Bearer ") ? login.UserIdForToken(authorization.Substring("Bearer ".Length)) : null;
        if (userId == null)
            return Results.Unauthorized();

        string requestJson = await JsonSerializer.DeserializeAsync<string>(request.Body);
        object result;
        switch (request.Query["requesttype"].ToString())
        {
            case "GetUserEulaInformationRequestDTO":
                var eulaRequest = JsonSerializer.Deserialize<AppServerStandIn.GetUserEulaInformationRequest>(requestJson);
                result = new AppServerStandIn.GetUserEulaInformationResult(appServer.EulaInformationFor(eulaRequest.UserId));
                break;
            default:
                result = fileSync.Answer(request.Query["requesttype"].ToString(), requestJson, userId.Value, $"{request.Scheme}://{request.Host}");
                if (result == null)
                    return Results.BadRequest($"Unknown request type {request.Query["requesttype"]}");
                break;
        }

        return Results.Content(JsonSerializer.Serialize(JsonSerializer.Serialize(result)), "application/json");
    }
}
