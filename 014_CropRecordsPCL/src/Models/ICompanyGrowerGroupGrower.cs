using System;

namespace CropRecordsPCL.Models {
    /// <summary>
    /// One row places one grower in one grower group.
    /// </summary>
    public interface ICompanyGrowerGroupGrower {
        Guid CompanyGrowerGroupGrowerID { get; set; }
        Guid CompanyGrowerGroupID { get; set; }
        Guid GrowerID { get; set; }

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
        /// Load the company grower group grower entry given a CompanyGrowerGroupGrowerIDToLoad
        /// </summary>
        /// <returns>The int.</returns>
        /// <param name="CompanyGrowerGroupGrowerIDToLoad">Company grower group grower ID to load.</param>
        bool Load(Guid CompanyGrowerGroupGrowerIDToLoad);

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
