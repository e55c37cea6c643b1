using System;

namespace CropRecordsPCL.Models {
    /// <summary>
    /// Stores Company specific Crop Health options
    /// </summary>
    public interface ICompanyCropHealth {
        Guid CompanyCropHealthID { get; set; }
        Guid CompanyID { get; set; }
        string CropHealthName { get; set; }
        /// <summary>
        /// Lower values sort first in the list of choices.
        /// </summary>
        long SortOrder { get; set; }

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
        /// Load the company crop health entry given a CompanyCropHealthIDToLoad
        /// </summary>
        /// <returns>The int.</returns>
        /// <param name="CompanyCropHealthIDToLoad">Company crop health ID to load.</param>
        bool Load(Guid CompanyCropHealthIDToLoad);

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
