/*
 * Access to sync rules: lookup by ID, creation, a standard rule set, and exclusion lists as plain
 * strings for directory names, directory paths, file names, file paths and file extensions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Models.Invoices;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncRuleRepository
    {
        Task<IFileSyncRule> GetByID(Guid id);

        IFileSyncRule CreateNew();

        Task<List<String>> FileSyncDirectoryNameExclusions();

        Task<List<String>> FileSyncDirectoryPathExclusions();

        Task<List<String>> FileSyncFileNameExclusions();

        Task<List<String>> FileSyncFilePathExclusions();

        Task<List<String>> FileSyncFileExtensionExclusions();

        /// <summary>
        /// Unlike the string lists above, these two return full rule records, one for file
        /// extensions and one for directory names.
        /// </summary>
        Task<List<IFileSyncRule>> FileSyncFileExtensionExclusionRules();

        Task<List<IFileSyncRule>> FileSyncDirectoryNameExclusionRules();

        Task CreateStandardRules();
    }
}
