/*
 * Requests a download URL for the output of one job schedule of a given type, and returns the
 * result DTO, or null if the server request fails.
 */
namespace CropRecordsPCL.ServerConnection;

public static class GetJobDownloadUrlRequest
{
    public async static Task<GetJobDownloadUrlResultDTO?> GetJobDownloadUrlAsync(this MELLAREXServerConnection serverConnection, Guid jobScheduleId, string jobType, CancellationToken? cancellationToken = null)
    {
        var requestDTO = new GetJobDownloadUrlRequestDTO
        {
            JobScheduleID = jobScheduleId,
            JobType = jobType
        };
        var result = (await serverConnection.SimpleServerRequest<GetJobDownloadUrlRequestDTO, GetJobDownloadUrlResultDTO>(requestDTO, cancellationToken ?? CancellationToken.None).ConfigureAwait(false));
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetJobDownloadUrlRequestDTO
{
    public Guid JobScheduleID { get; set; }
    /// <summary>
    /// Defaults to string.Empty, but GetJobDownloadUrlAsync always sets it from jobType.
    /// </summary>
    public string JobType { get; set; } = string.Empty;
}

public class GetJobDownloadUrlResultDTO
{
    public bool Errors { get; set; }
    /// <summary>
    /// DownloadUrl and FileName are nullable and have no initializer, so they may be null even when
    /// a DTO is returned.
    /// </summary>
    public string? DownloadUrl { get; set; }
    public string ErrorMessage { get; set; } = "";
    public string? FileName { get; set; }
    public bool Success { get; set; }
}
