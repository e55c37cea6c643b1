/*
 * Tracks the progress of one file-removal request: a file counter, a byte total, stage text and a
 * farm name, tied to the request's Guid. AddFile, SetStage and SetFarmName each take a single
 * shared semaphore before writing. GetStruct copies the current values into a separate
 * DataContract-marked object for serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync;

public class RemoveFiles_Status
{
    public int FilesDeleted = 0;
    public long BytesDeleted = 0;
    public string Stage = "Starting";
    public Guid RequestID = Guid.Empty;
    public string FarmName = "";
    /// <summary>
    /// A semaphore with one slot works as an async mutex, so concurrent AddFile calls don't lose
    /// increments.
    /// </summary>
    private readonly SemaphoreSlim _lock = new(1, 1);

    public RemoveFiles_Status(Guid requestID)
    {
        RequestID = requestID;
    }

    /// <summary>
    /// Counts one file and adds its size; for example, calls with 100 and 250 leave FilesDeleted at
    /// 2 and BytesDeleted at 350.
    /// </summary>
    public async Task AddFile(long fileSize)
    {
        await _lock.WaitAsync().ConfigureAwait(false);
        try
        {
            FilesDeleted++;
            BytesDeleted += fileSize;
        }
        finally
        {
            // Releasing in finally returns the slot on every path, so later callers are not
            // blocked forever.
            _lock.Release();
        }
    }

    public async Task SetStage(string stage)
    {
        await _lock.WaitAsync().ConfigureAwait(false);
        try
        {
            Stage = stage;
        }
        finally
        {
            _lock.Release();
        }
    }

    public async Task SetFarmName(string farmName)
    {
        await _lock.WaitAsync().ConfigureAwait(false);
        try
        {
            FarmName = farmName;
        }
        finally
        {
            _lock.Release();
        }
    }

    /// <summary>
    /// Builds a new object from the five current values, so later updates to this instance don't
    /// alter the returned copy.
    /// </summary>
    public RemoveFiles_Status_Struct GetStruct()
    {
        return new RemoveFiles_Status_Struct { Stage = Stage, RequestID = RequestID, FilesDeleted = FilesDeleted, BytesDeleted = BytesDeleted, FarmName = FarmName };
    }
}

[DataContract]
public class RemoveFiles_Status_Struct
{
    [DataMember]
    public int FilesDeleted { get; set; }
    [DataMember]
    public long BytesDeleted { get; set; }
    [DataMember]
    public string Stage { get; set; } = "";
    [DataMember]
    public Guid RequestID { get; set; } = Guid.Empty;
    [DataMember]
    public string FarmName { get; set; } = "";
}
