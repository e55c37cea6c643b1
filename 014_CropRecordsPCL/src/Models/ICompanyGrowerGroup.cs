using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// This is a named group of growers in a company, with its own directory for file sync.
    /// </summary>
    public interface ICompanyGrowerGroup
    {
        Guid CompanyGrowerGroupID { get; set; }
        Guid CompanyID { get; set; }
        string FileSyncDirectoryName { get; set; }
        string GrowerGroupName { get; set; }

        /// <summary>
        /// Delete this object
        /// </summary>
        void Delete();

        /// <summary>
        /// Delete Object, don't add to revision history
        /// </summary>
        /// <param name="AddRevision">If set to <c>true</c> add revision.</param>
        void Delete(bool AddRevision);

        /// <summary>
        /// Load the company grower group entry given a CompanyGrowerGroupIDToLoad
        /// </summary>
        /// <returns>The int.</returns>
        /// <param name="CompanyGrowerGroupIDToLoad">Company grower group ID to load.</param>
        bool Load(Guid CompanyGrowerGroupIDToLoad);

        /// <summary>
        /// Reload Object from database.
        /// </summary>
        bool Reload();

        /// <summary>
        /// Row ID for this object
        /// </summary>
        /// <returns>The I.</returns>
        Guid RowID();

        /// <summary>
        /// Saves the object entry back to the database
        /// </summary>
        void Save();
    }
}
