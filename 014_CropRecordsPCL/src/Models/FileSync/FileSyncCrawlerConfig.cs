/*
 * Holds the exclusion lists and topic folder paths that a file crawl checks. Load replaces the
 * five exclusion lists with those read from the rule repository. ExcludeFile and ExcludeFolder
 * then test a file or directory against those lists by whole, case-insensitive string equality.
 * SetFileSyncTopics keeps a copy of each topic's ID and folder path, so
 * DirectoryPartOfAnotherTopic can tell whether a folder already belongs to a different topic.
 * Until Load runs, the lists are empty and nothing is excluded.
 */
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    [SRDITransient]
    public class FileSyncCrawlerConfig 
    {
        private IFileSyncRuleRepository _fileSyncFileFilterRepository;
        private ILogger<FileSyncCrawlerConfig> _logger;

        public FileSyncCrawlerConfig(IFileSyncRuleRepository fileSyncRuleRepository, ILogger<FileSyncCrawlerConfig> logger)
        {
            _fileSyncFileFilterRepository = fileSyncRuleRepository;
            _logger = logger;
            // Starting with empty lists makes both exclusion checks return false before Load has
            // run, instead of failing on a null list.
            DirectoryNameExclusions = new List<string>();
            DirectoryPathExclusions = new List<string>();
            FileNameExclusions = new List<string>();
            FilePathExclusions = new List<string>();
            FileExtensionExclusions = new List<string>();
        }
        public List<string> DirectoryNameExclusions { get; set; }
        public List<string> DirectoryPathExclusions { get; set; }
        public List<string> FileNameExclusions { get; set; }
        public List<string> FilePathExclusions { get; set; }
        public List<string> FileExtensionExclusions { get; set; }

        /// <summary>
        /// Stays null until SetFileSyncTopics runs; DirectoryPartOfAnotherTopic treats null as
        /// meaning no other topics.
        /// </summary>
        public List<FileSyncTopicPathStub> TopicPaths { get; set; }

        #region Filters

        /// <summary>
        /// Each list is fetched in turn and replaces the previous one outright, so entries added by
        /// hand before Load are lost. If a fetch throws, the lists assigned before it have already
        /// been replaced and the later ones keep their old contents.
        /// </summary>
        public async Task Load()
        {
            var dirNameEx = await _fileSyncFileFilterRepository.FileSyncDirectoryNameExclusions().ConfigureAwait(false);
            DirectoryNameExclusions = dirNameEx;
            var dirPathEx = await _fileSyncFileFilterRepository.FileSyncDirectoryPathExclusions().ConfigureAwait(false);
            DirectoryPathExclusions = dirPathEx;
            var fileNameEx = await _fileSyncFileFilterRepository.FileSyncFileNameExclusions().ConfigureAwait(false);
            FileNameExclusions = fileNameEx;
            var filePathEx = await _fileSyncFileFilterRepository.FileSyncFilePathExclusions().ConfigureAwait(false);
            FilePathExclusions = filePathEx;
            var fileExtensionEx = await _fileSyncFileFilterRepository.FileSyncFileExtensionExclusions().ConfigureAwait(false);
            FileExtensionExclusions = fileExtensionEx;
        }

        /// <summary>
        /// Matches are exact strings, not patterns: a name entry "notes.tmp" excludes "NOTES.TMP"
        /// in any folder but not "notes.tmp.bak". The extension is compared in whatever form
        /// ICRFileInfo returns it, so list entries must use that same form. Any exception, for
        /// example from a null fileInfo, is logged and rethrown.
        /// </summary>
        public bool ExcludeFile(ICRFileInfo fileInfo)
        {
            try
            {
                if (FilePathExclusions.Contains(fileInfo.FullName.ToString(), StringComparer.OrdinalIgnoreCase))
                    return true;

                if (FileNameExclusions.Contains(fileInfo.Name, StringComparer.OrdinalIgnoreCase))
                    return true;

                if (FileExtensionExclusions.Contains(fileInfo.Extension, StringComparer.OrdinalIgnoreCase))
                    return true;

                return false;
            }
            catch (Exception e)
            {
                _logger?.LogError("ERR344 - FileSyncCrawlerConfig.ExludeFile " + e);
                throw;
            }
        }

        /// <summary>
        /// A path entry matches only that exact directory, not its subfolders. For example, an
        /// entry C:\Data excludes C:\data but not C:\Data\Sub by this test.
        /// </summary>
        public bool ExcludeFolder(ICRDirectoryInfo directoryInfo)
        {
            var dirName = directoryInfo.Name;

            if (DirectoryNameExclusions.Contains(dirName, StringComparer.OrdinalIgnoreCase))
                return true;

            if (DirectoryPathExclusions.Contains(directoryInfo.FullName.ToString(), StringComparer.OrdinalIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Replaces any earlier copy rather than adding to it, and takes only the ID and folder
        /// path from each topic.
        /// </summary>
        public void SetFileSyncTopics(List<IFileSyncTopic> fileSyncTopics)
        {
            TopicPaths = new List<FileSyncTopicPathStub>();
            foreach (var t in fileSyncTopics)
            {
                var topicPath = new FileSyncTopicPathStub() { FileSyncTopicID = t.FileSyncTopicID, FolderPath = t.FolderPath };
                TopicPaths.Add(topicPath);
            }
        }
        /// <summary>
        /// Returns true only when a topic with a different ID has the same folder path, compared as
        /// case-insensitive strings. The caller's own topic is skipped, so a folder held only by
        /// that topic returns false.
        /// </summary>
        public bool DirectoryPartOfAnotherTopic(Guid FileSyncTopicID, FilePathApp FolderPath)
        {
            if (TopicPaths == null)
            {
                return false;
            }

            if (TopicPaths.Any(t => t.FileSyncTopicID != FileSyncTopicID & string.Equals(t.FolderPath.ToString(), FolderPath.ToString(), StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }

            return false;
        }

        #endregion

    }
}
