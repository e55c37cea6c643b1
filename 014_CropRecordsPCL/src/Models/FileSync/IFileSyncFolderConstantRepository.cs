using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    /// <summary>
    /// This FileSyncFilepath Repository is used to create, lookup, validate new and existing FileSyncFilePath
    /// </summary>
    public interface IFileSyncFolderConstantRepository
    {
        /// <summary>
        /// Look up a constant by ID or by name.
        /// </summary>
        Task<IFileSyncFolderConstant> GetByID(Guid id);

        IFileSyncFolderConstant CreateNew();

        Task<List<IFileSyncFolderConstant>> FileSyncFolderConstants();

        Task<IFileSyncFolderConstant> GetFolderConstantByName(string ConstantName);

        /// <summary>
        /// Returns the constant's value as a string.
        /// </summary>
        Task<string> GetFolderConstant(string ConstantName);
    }
}
