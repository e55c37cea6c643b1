/*
 * Declares field map file records, each with a hash, a size, a long creation date and the creating
 * contact. GetCurrentAsync returns a nullable hash and size pair, so callers must check it for
 * null before reading either value.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FieldMapFiles;

public interface IFieldMapFileAsyncRepository : IAsyncRepository<IFieldMapFileProperties>
{
    public Task<(string hash, long size)?> GetCurrentAsync(CancellationToken? ct = default);
}

public interface IFieldMapFileProperties
{
    public Guid FieldMapFileId { get; set; }
    public string FileHash { get; set; }
    public long FileSize { get; set; }
    public long CreateDate { get; set; }
    public Guid CreatedByContactId { get; set; }
}
