// Stand-in for S3 as the file sync reaches it: the app server hands out an upload path on this
// server (in place of a pre-signed S3 URL), the client PUTs the file's bytes there and they are kept
// in memory under their key; GET gives them back.

using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;

namespace StandInServer;

public class S3StandIn
{
    public const string BucketName = "stand-in-file-cache";
    public const string FolderName = "filecache";

    private readonly ConcurrentDictionary<string, byte[]> _objects = new();
    private readonly byte[] _signingKey = RandomNumberGenerator.GetBytes(32);

    /// <summary>
    /// The objects kept, by key.
    /// </summary>
    public IReadOnlyDictionary<string, byte[]> Objects => _objects;

    public byte[] Get(string key) => _objects.TryGetValue(key, out var bytes) ? bytes : null;

    /// <summary>
    /// A signed PUT address for one key on this server (baseUrl as the client reached it).
    /// </summary>
    public string UploadUrl(string baseUrl, string key)
    {
        return $"{baseUrl}/s3/{BucketName}/{key}?signature={Signature(key)}";
    }

    public bool Put(string key, string signature, byte[] bytes)
    {
        if (signature != Signature(key))
            return false;

        _objects[key] = bytes;
        return true;
    }

    private string Signature(string key)
    {
        return Convert.ToHexString(HMACSHA256.HashData(_signingKey, Encoding.UTF8.GetBytes(key)));
    }
}

public static class S3Routes
{
    public static void MapS3Routes(this WebApplication app)
    {
        app.MapPut("/s3/" + S3StandIn.BucketName + "/{**key}", async (string key, string signature, HttpRequest request, S3StandIn s3, ILogger<S3StandIn> logger) =>
        {
            using var body = new MemoryStream();
            await request.Body.CopyToAsync(body);
            if (!s3.Put(key, signature, body.ToArray()))
                return Results.StatusCode(StatusCodes.Status403Forbidden);

            logger.LogInformation("S3 object stored: {Key} ({Length} bytes)", key, body.Length);
            return Results.Ok();
        });

        app.MapGet("/s3/" + S3StandIn.BucketName + "/{**key}", (string key, S3StandIn s3) =>
        {
            var bytes = s3.Get(key);
            return bytes == null ? Results.NotFound() : Results.Bytes(bytes);
        });
    }
}
