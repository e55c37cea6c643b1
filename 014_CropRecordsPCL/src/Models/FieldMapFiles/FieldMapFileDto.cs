/*
 * A plain copy of a field map file's metadata, with extensions to copy it to and from any
 * IFieldMapFileProperties implementation.
 */
namespace CropRecordsPCL.Models.FieldMapFiles;
public class FieldMapFileDto : IFieldMapFileProperties
{
    /// <summary>
    /// The initialisers give a new instance an empty ID, an empty hash and zero size and date
    /// rather than nulls.
    /// </summary>
    public Guid FieldMapFileId { get; set; } = Guid.Empty;
    public string FileHash { get; set; } = string.Empty;
    public long FileSize { get; set; } = 0L;
    public long CreateDate { get; set; } = 0L;
    public Guid CreatedByContactId { get; set; } = Guid.Empty;
}

public static class FieldMapFilePropertiesExtensions
{
    public static FieldMapFileDto ToDto(this IFieldMapFileProperties source)
    {
        return new FieldMapFileDto()
        {
            FieldMapFileId = source.FieldMapFileId,
            FileHash = source.FileHash,
            FileSize = source.FileSize,
            CreateDate = source.CreateDate,
            CreatedByContactId = source.CreatedByContactId,
        };
    }

    /// <summary>
    /// FieldMapFileId is copied only when includeId is true, so updating an existing record keeps
    /// its ID. The other four values are always overwritten.
    /// </summary>
    public static void FromDto(this IFieldMapFileProperties target, IFieldMapFileProperties source,
        bool includeId = false)
    {
        target.FileHash = source.FileHash;
        target.FileSize = source.FileSize;
        target.CreateDate = source.CreateDate;
        target.CreatedByContactId = source.CreatedByContactId;

        if (includeId)
        {
            target.FieldMapFileId = source.FieldMapFileId;
        }
    }
}
