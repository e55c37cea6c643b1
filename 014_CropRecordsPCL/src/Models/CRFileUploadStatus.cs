/*
 * Tracks the counters and flags for one file upload. Nothing here updates them, so callers set the
 * fields and then call RaiseChangedEvent to notify listeners.
 */
using System;

namespace CropRecordsPCL.Models;

public class CRFileUploadStatus // Represents the state of a file upload at a moment in time.
{
    public long BytesToUpload { get; set; }
    public long BytesUploaded { get; set;  }

    /// <summary>
    /// Integer arithmetic truncates: 50 of 200 bytes gives 25, and 199 of 200 gives 99. A zero
    /// total gives 0 rather than dividing by zero.
    /// </summary>
    public long PercentComplete
    {
        get
        {
            long percentComplete = 0;
            if (BytesToUpload != 0)
            {
                percentComplete = BytesUploaded * 100 / BytesToUpload;
            }
            return percentComplete;
        }
    }

    public string SourceFileName { get; set; } = "";
    public bool Complete { get; set; }
    public bool Errors { get; set; }
    public DateTime StartTimeStamp { get; set; } = DateTime.UtcNow;

    public void Cancel() {}

    public delegate void CRFileDownloadStatusChangedEventHandler();
    public event CRFileDownloadStatusChangedEventHandler? OnChanged;

    public void RaiseChangedEvent()
    {
        OnChanged?.Invoke();
    }
}
