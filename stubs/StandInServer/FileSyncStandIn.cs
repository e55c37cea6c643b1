// Stand-in for the farm-records app server's file-sync requests (SRSimpleRequest request types named
// after the client's DTOs) as CRFileSyncClient calls them in one sync: Login2, LastAccessed,
// maintenance flags and operations (none), the contact's topic time stamp, the topics, the topics' changed dates, topic
// changes, upload paths and upload confirmations. It keeps every topic change as a history entry
// and hands out upload paths on the S3 stand-in (S3StandIn.cs) of the same server; an upload is
// confirmed only once its object is there.

using System.Collections.Concurrent;
using System.Text.Json;

namespace StandInServer;

public class FileSyncStandIn
{
    private readonly ConcurrentDictionary<Guid, (string Key, string FileSyncFileID)> _pendingUploads = new();
    private readonly ConcurrentDictionary<string, bool> _confirmedFileIDs = new();
    private readonly ConcurrentQueue<HistoryEntry> _histories = new();
    private readonly S3StandIn _s3;

    public FileSyncStandIn(S3StandIn s3)
    {
        _s3 = s3;
    }

    /// <summary>
    /// The one topic every user gets: the company's folder under the user's file-sync root.
    /// </summary>
    public Topic FarmFiles { get; } = new(Guid.NewGuid(), "Farm Files", "{RootDirectory}/Farm Files", "Company",
        true, true, true, true, Guid.NewGuid(), Guid.Empty, Guid.Empty);

    /// <summary>
    /// When the topics were last changed (the stand-in's start).
    /// </summary>
    public long TopicsChangedTicks { get; } = DateTime.UtcNow.Ticks;

    /// <summary>
    /// Every topic change received, oldest first.
    /// </summary>
    public IReadOnlyList<HistoryEntry> Histories => _histories.ToList();

    /// <summary>
    /// The answer to one request type, or null when it is not a file-sync request.
    /// </summary>
    public object Answer(string requestType, string requestJson, Guid userId, string baseUrl)
    {
        switch (requestType)
        {
            case "Login2RequestDTO":
                return new { Success = true, Errors = false, ErrorMessage = "", Status = "OK", UserName = "", UserID = userId, Ticks = DateTime.UtcNow.Ticks.ToString() };
            case "LastAccessedRequestDTO":
                return new { Errors = false, ErrorMessage = "" };
            case "GetFileSyncMaintenanceFlagsRequestDTO":
                return new { Errors = false, MaintenanceFlags = new List<string>() };
            case "GetFileSyncMaintenanceOperationsRequestDTO":
                return new { MaintenanceOperations = new List<object>() };
            case "GetFileSyncContactChangedTimeStampRequestDTO":
                return new { Errors = false, Success = true, TimeStampTicks = TopicsChangedTicks, ErrorMessage = "" };
            case "GetFileSyncTopics3RequestDTO":
                return new { Errors = false, Topics = new[] { FarmFiles }, ErrorMessage = "" };
            case "GetFileSyncTopicsChangedDatesRequestDTO":
                return new { Errors = false, TopicsChangedDates = new List<object>(), ErrorMessage = "" };
            case "SubmitTopicChangesRequestDTO":
                return SubmitTopicChanges(JsonSerializer.Deserialize<SubmitTopicChangesRequest>(requestJson), userId);
            case "GetFileSyncFileUploadPathRequestDTO":
                return UploadPath(JsonSerializer.Deserialize<UploadPathRequest>(requestJson), baseUrl);
            case "ConfirmFileSyncUploadsRequestDTO":
                return Confirm(JsonSerializer.Deserialize<ConfirmRequest>(requestJson));
            default:
                return null;
        }
    }

    private object SubmitTopicChanges(SubmitTopicChangesRequest request, Guid userId)
    {
        var results = new List<object>();
        foreach (var change in request.Requests)
        {
            var entry = new HistoryEntry(!change.Delete, change.FileName, change.FilePath, change.SHA1Checksum, change.FileSize,
                change.IsDirectory, change.DateChanged, change.DateCreated, DateTime.UtcNow.Ticks, change.OpGroup, "", userId,
                Guid.NewGuid(), change.Delete ? "Delete" : "Update", change.PreviousHistoryID) { FileSyncTopicID = change.FileSyncTopicID };
            _histories.Enqueue(entry);
            results.Add(new
            {
                Success = true, ChangeNotRequired = false, Error = false, change.FileSyncTopicChangeID, ErrorMessage = "",
                entry.FileSyncTopicHistoryID, Histories = new[] { entry }
            });
        }

        return new { Errors = false, Success = true, ErrorMessage = "", Results = results };
    }

    private object UploadPath(UploadPathRequest request, string baseUrl)
    {
        if (_confirmedFileIDs.ContainsKey(request.FileSyncFileID))
            return new { Errors = false, Success = true, AlreadyExists = true, FileUploadPath = "", FileSyncFileInstanceID = Guid.Empty };

        var id = request.FileSyncFileID;
        var key = $"{S3StandIn.FolderName}/{id[..2]}/{id[..4]}/{id[..6]}/{id}";
        var instanceId = Guid.NewGuid();
        _pendingUploads[instanceId] = (key, id);
        return new { Errors = false, Success = true, AlreadyExists = false, FileUploadPath = _s3.UploadUrl(baseUrl, key), FileSyncFileInstanceID = instanceId };
    }

    private object Confirm(ConfirmRequest request)
    {
        bool uploaded = _pendingUploads.TryGetValue(request.FileSyncServerFileInstanceID, out var upload) && _s3.Get(upload.Key) != null;
        if (uploaded)
        {
            _pendingUploads.TryRemove(request.FileSyncServerFileInstanceID, out _);
            _confirmedFileIDs[upload.FileSyncFileID] = true;
        }

        return new { Errors = !uploaded, Success = uploaded, request.FileSyncServerFileInstanceID, ErrorMessage = uploaded ? "" : "No upload for this instance" };
    }

    public record Topic(Guid FileSyncTopicID, string Description, string FolderLocation, string TopicType, bool CanRead,
        bool CanWrite, bool CanDelete, bool IsOwner, Guid CompanyID, Guid FarmID, Guid FieldID);

    public record HistoryEntry(bool Active, string FileName, string Path, string SHA1, long FileSize, bool IsDirectory,
        long DateChanged, long DateCreated, long OpDate, Guid OpGroup, string By, Guid ContactID, Guid FileSyncTopicHistoryID,
        string Op, Guid PrevID)
    {
        public Guid FileSyncTopicID { get; init; }
    }

    public record TopicChange(Guid FileSyncTopicChangeID, Guid FileSyncTopicID, string FileName, string FilePath, long DateChanged,
        long DateCreated, long FileSize, string SHA1Checksum, bool Delete, bool IsDirectory, Guid PreviousHistoryID, Guid OpGroup);

    public record SubmitTopicChangesRequest(List<TopicChange> Requests);

    public record UploadPathRequest(long FileSize, string FileSyncFileID);

    public record ConfirmRequest(Guid FileSyncServerFileInstanceID, string Status);
}
