using System;

namespace CropRecordsPCL.Models {
    /// <summary>
    /// Knows which piece of equipment this company already has
    /// </summary>
    public interface ICompanyEquipment {
        /// <summary>
        /// One row links a company to one piece of equipment it owns or rents.
        /// </summary>
        Guid CompanyEquipmentID { get; set; }
        Guid CompanyID { get; set; }
        Guid EquipmentID { get; set; }
        /// <summary>
        /// Owner and renter are separate flags, so both can be set at once.
        /// </summary>
        bool IsOwner { get; set; }
        bool IsRenter { get; set; }

        /// <summary>
        /// Delete this object
        /// </summary>
        bool Delete();

        /// <summary>
        /// Delete Object, don't add to revision history
        /// </summary>
        /// <param name="AddRevision">If set to <c>true</c> add revision.</param>
        bool Delete(bool AddRevision);

        /// <summary>
        /// Load the company equipment entry given a CompanyEquipmentIDToLoad
        /// </summary>
        /// <returns>The int.</returns>
        /// <param name="CompanyEquipmentIDToLoad">Company equipment ID to load.</param>
        bool Load(Guid CompanyEquipmentIDToLoad);

        /// <summary>
        /// Row ID for this object
        /// </summary>
        /// <returns>The I.</returns>
        Guid RowID();

        /// <summary>
        /// Saves the object entry back to the database
        /// </summary>
        bool Save();
    }
}
