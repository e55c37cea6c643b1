using System;

namespace CropRecordsPCL.Models {
    /// <summary>
    /// We can optionally set a given CR User as the default map builder
    /// fot r the Company. This structure holds that info
    /// </summary>
    public interface ICompanyDefaultMapBuilder {
        /// <summary>
        /// CompanyID is the key, so each company has at most one default map builder.
        /// </summary>
        Guid CompanyID { get; set; }
        Guid ContactID { get; set; }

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
        /// Load the company default map builder entry given a CompanyIDToLoad
        /// </summary>
        /// <returns>The int.</returns>
        /// <param name="CompanyIDToLoad">Company ID to load.</param>
        bool Load(Guid CompanyIDToLoad);

        /// <summary>
        /// Row ID for this object
        /// </summary>
        /// <returns>The I.</returns>
        Guid RowID();

        /// <summary>
        /// Saves the object entry back to the database
        /// </summary>
        void Save();

        /// <summary>
        /// Returns if the object exists in the database.
        /// </summary>
        bool ExistsInDatabase { get; set; }


        /// <summary>
        /// Gets or sets the contact of the map builder
        /// </summary>
        IContact IContact { get; set; }
    }
}
