/*
 * Resolves a field's MobileApp or MapsData subfolder inside its file sync topic folder. Both
 * public methods go through GetFileSyncFolderPath, which asks the injected topic locator for the
 * field's topic. It returns an empty string, never null, when there is no topic, the topic is not
 * an IFileSyncTopic, its FolderPathOwner is false, or the subfolder is not on disk.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class FileSyncFolderFinder : IFileSyncFolderFinder
    {
        IFileSyncTopicLocator _fileSyncTopicLocator;

        public FileSyncFolderFinder(IFileSyncTopicLocator fileSyncTopicLocator)
        {
            _fileSyncTopicLocator = fileSyncTopicLocator;
        }

        public const string MobileAppFolderName = "MobileApp";

        public const string MapsDataFolderName = "MapsData";

        public async Task<string> GetMobileAppFolderAsync(IField field, IFarm farm)
        {
            return await GetFileSyncFolderPath(field, farm, MobileAppFolderName).ConfigureAwait(false);
        }

        public async Task<string> GetMapsDataFolderAsync(IField field, IFarm farm)
        {
            return await GetFileSyncFolderPath(field, farm, MapsDataFolderName);
        }

        private async Task<string> GetFileSyncFolderPath(IField field, IFarm farm, string folderName)
        {
            var topicLocator = _fileSyncTopicLocator;

            var topic = await topicLocator.GetGKFieldTopic(null, farm, field, false).ConfigureAwait(false);
            if (topic == null)
            {
                return string.Empty;
            }

            if (!(topic is IFileSyncTopic))
            {
                return string.Empty;
            }

            var fileSyncTopic = topic as IFileSyncTopic;
            if (!fileSyncTopic.FolderPathOwner)
            {
                return string.Empty;
            }

            // For example, a FolderPath of D:\Sync\FieldA with MobileAppFolderName gives
            // D:\Sync\FieldA\MobileApp. That path is returned only if the directory exists.
            var folderPath = System.IO.Path.Combine( fileSyncTopic.FolderPath.ToString(), folderName);
            if (!Directory.Exists(folderPath))
            {
                return string.Empty;
            }

            return folderPath;
        }

    }
}
