/*
 * Declares one archive history entry of a file sync topic, comparable with IBaseRow_FastUpdate and
 * IBaseRow_FastUpdate3 rows through the interfaces it inherits. It holds archive and auto-download
 * flags, its operation as a long timestamp with a Guid group and a read-only DateTime view, the
 * contact, a FilePathApp path and an Active flag. Save and Delete return Tasks, so callers must
 * await them before relying on stored state.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync;

public interface IFileSyncArchiveHistory : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>, IBaseRow_FastUpdate3, IComparable<IBaseRow_FastUpdate3>
{
    public Guid FileSyncArchiveHistoryID { get; set; }
    public Guid FileSyncTopicID { get; set; }
    
    public bool Archived { get; set; }
    public bool AutoDownload { get; set; }
    
    /// <summary>
    /// Which operation did this occur in
    /// </summary>
    public long OperationTimeStamp { get; set; }
    public Guid OpGroup { get; set; }
    public DateTime OperationTimeStampDateTime { get; }
        
    public string ContactName { get; set; }
    public Guid ContactID { get; set; }
    public FilePathApp FilePath { get; set; }
    public bool Active { get; set; }
    
    #region Properties that don't save to database
    public bool ExistsInDatabase { get; set; }
    
    /// <summary>
    /// Guid of the re-upload FileSyncArchiveHistory otherwise it will be Guid.Empty
    /// </summary>
    public Guid PreviousFileSyncArchiveHistoryID { get; set; }
    
    public bool NewHistory { get; set; }
    #endregion

    public bool FastInsertIgnoreMode { get; set; }

    public Task Save();
    public Task Delete();
}
