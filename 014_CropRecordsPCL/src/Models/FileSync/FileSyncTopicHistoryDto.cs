/*
 * Plain data carrier for one file-sync topic history entry. Extension methods copy history
 * properties into a new DTO or onto an existing object, and classify the entry's file name through
 * TDExtensionHelper. A bundle type groups the three history entries that make up a grid file set.
 */
using System;

namespace CropRecordsPCL.Models.FileSync
{
    public class FileSyncTopicHistoryDto : IFileSyncTopicHistoryProperties
    {
        /// <summary>
        /// Every Guid key in this DTO defaults to Guid.Empty, meaning not set.
        /// </summary>
        public Guid FileSyncTopicHistoryID { get; set; } = System.Guid.Empty;
        public Guid FileSyncTopicID { get; set; } = System.Guid.Empty;
        public string Operation { get; set; }
        public long OpTimeStamp { get; set; }
        public Guid OpGroup { get; set; } = System.Guid.Empty;

        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string SHA1Checksum { get; set; }
        public bool Active { get; set; }

        public long DateChangedTicks { get; set; }
        public long DateCreatedTicks { get; set; }

        /// <summary>
        /// Stays Guid.Empty unless a previous entry ID is assigned.
        /// </summary>
        public Guid PreviousFileSyncTopicHistoryID { get; set; } = System.Guid.Empty;

        public long FileSize { get; set; }
        public bool IsDirectory { get; set; }
        public Guid ContactID { get; set; } = System.Guid.Empty;

    }

    public static class FileSyncTopicHistoryPropertiesExtensions
    {


        /// <summary>
        /// Copies every interface property, including the history ID, into a new DTO. The copy is
        /// field by field, so a property added to the interface must also be added here and in
        /// FromDto.
        /// </summary>
        public static FileSyncTopicHistoryDto ToDto(this IFileSyncTopicHistoryProperties that)
        {
            return new FileSyncTopicHistoryDto
            {
                FileSyncTopicHistoryID = that.FileSyncTopicHistoryID,
                FileSyncTopicID = that.FileSyncTopicID,
                Operation = that.Operation,
                OpTimeStamp = that.OpTimeStamp,
                OpGroup = that.OpGroup,
                FileName = that.FileName,
                FilePath = that.FilePath,
                SHA1Checksum = that.SHA1Checksum,
                Active = that.Active,
                DateChangedTicks = that.DateChangedTicks,
                DateCreatedTicks = that.DateCreatedTicks,
                PreviousFileSyncTopicHistoryID = that.PreviousFileSyncTopicHistoryID,
                FileSize = that.FileSize,
                IsDirectory = that.IsDirectory,
                ContactID = that.ContactID
            };
        }


        /// <summary>
        /// Copies every property from source onto that, except the record's own history ID. That ID
        /// is overwritten only when includeId is true, so by default an existing row keeps its
        /// identity.
        /// </summary>
        public static void FromDto(this IFileSyncTopicHistoryProperties that, IFileSyncTopicHistoryProperties source, bool includeId = false)
        {

            that.FileSyncTopicID = source.FileSyncTopicID;
            that.Operation = source.Operation;
            that.OpTimeStamp = source.OpTimeStamp;
            that.OpGroup = source.OpGroup;
            that.FileName = source.FileName;
            that.FilePath = source.FilePath;
            that.SHA1Checksum = source.SHA1Checksum;
            that.Active = source.Active;
            that.DateChangedTicks = source.DateChangedTicks;
            that.DateCreatedTicks = source.DateCreatedTicks;
            that.PreviousFileSyncTopicHistoryID = source.PreviousFileSyncTopicHistoryID;
            that.FileSize = source.FileSize;
            that.IsDirectory = source.IsDirectory;
            that.ContactID = source.ContactID;

            if (includeId)
            {
                that.FileSyncTopicHistoryID = source.FileSyncTopicHistoryID;
            }
        }
        /// <summary>
        /// Returns true for either a supported 3D map file or one of its companion files; Is3DFile
        /// and Is3DCompanionFile each test one of these cases alone.
        /// </summary>
        public static bool IsSupportedMapFile(this IFileSyncTopicHistoryProperties target)
        {
            return CropRecordsPCL.TD.TDExtensionHelper.IsSupportedFileType(target.FileName) || CropRecordsPCL.TD.TDExtensionHelper.IsCompanionFileType(target.FileName);
        }
        public static bool Is3DFile(this IFileSyncTopicHistoryProperties target)
        {
            return CropRecordsPCL.TD.TDExtensionHelper.IsSupportedFileType(target.FileName);
        }
        public static bool Is3DCompanionFile(this IFileSyncTopicHistoryProperties target)
        {
            return CropRecordsPCL.TD.TDExtensionHelper.IsCompanionFileType(target.FileName);
        }

    }


    /// <summary>
    /// Holds a .grd entry together with its .gdw and .COL_TAB companions, the same three-file set
    /// that GKFieldTopicOperations copies together.
    /// </summary>
    public class GrdFileFileSyncTopicHistoryBundle
    {
        public IFileSyncTopicHistoryBase Grd { get; set; }
        public IFileSyncTopicHistoryBase Gdw { get; set; }
        public IFileSyncTopicHistoryBase ColTab { get; set; }

    }
}
