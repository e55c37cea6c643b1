/*
 * Tracks the progress of one file download (start time, byte count, destination name and status),
 * lets listeners hear about changes through OnChanged, and can carry a processor object.
 */
namespace CropRecordsPCL.FileDownloads;
public class CRFileDownloadStatus
{
    public delegate void CRFileDownloadStatusChangedEventHandler();
    public event CRFileDownloadStatusChangedEventHandler? OnChanged;

    /// <summary>
    /// Set to the UTC time when the status object is created.
    /// </summary>
    public DateTime StartTimeStamp { get; set; } = DateTime.UtcNow;
    public long BytesDownloaded { get; set; }
    public string? DestinationFileName { get; set; } = "";
    public CRFileDownloadStatusEnum Status { get; set; }

    public void Cancel()
    {

    }

    public void RaiseChangedEvent()
    {
        // The null-conditional call makes raising the event with no subscribers do nothing.
        OnChanged?.Invoke();
    }

    public CRFileDownloadProcessor? Processor { get; set; }
}

public class CRFileDownloadProcessor
{
    public virtual void Process(CRFileDownloadStatus crFileDownloadStatus)
    {
    }
}
